/*
 * Tests of the Missions scene, reached from the Garage by Play: each vehicle's count of completed
 * levels, and starting an unlocked or a locked level.
 */
using ParkingGame;
using Xunit;

namespace ParkingTests
{
    public class MissionsTests : GameTest
    {
        [Fact]
        public void EachVehicleCountsItsCompletedLevels()
        {
            // Levels 0 and 4 belong to vehicle 0 and level 5 to vehicle 1, while level 15 counts
            // toward none of the three.
            foreach (int level in new[] { 0, 4, 5, 15 })
                SaveSystem.SetLevelCompleted(level);
            string shown = Run("wait 0.7", "click Play", "wait 0.1", "show");
            Assert.Contains("text Levels0: 2", shown);
            Assert.Contains("text Levels1: 1", shown);
            Assert.Contains("text Levels2: 0", shown);
        }

        [Fact]
        public void AnUnlockedLevelOfTheChosenVehicleStartsInTheGame()
        {
            SaveSystem.UnlockVehicle(1);
            SaveSystem.SetLevelUnlocked(7);
            Run("wait 0.7", "click Next", "click Play", "wait 0.1");
            // Level3 on vehicle 1 is level 7; it is run singly so the Loading text shows.
            host.Execute("click Level3");
            Assert.Contains("text Loading: LOADING...", host.Execute("show"));
            string game = Run("wait 0.2", "show");
            Assert.StartsWith("scene Game", game);
            Assert.Contains("level 7 target", game);
            Assert.Equal(7, SaveSystem.GetSelectedLevel());
        }

        [Fact]
        public void ALockedLevelStartsNothing()
        {
            SaveSystem.UnlockVehicle(1);
            string shown = Run("wait 0.7", "click Next", "click Play", "wait 0.1", "show");
            // Level1 on vehicle 1 is level 5, shown one-based as LEVEL 6. It is locked because
            // only the vehicle was unlocked.
            Assert.Contains("text Level1: LEVEL 6 LOCKED", shown);
            Assert.StartsWith("scene Missions", Run("click Level1", "wait 0.2", "show"));
            // The selected level stays at its default of 0.
            Assert.Equal(0, SaveSystem.GetSelectedLevel());
        }
    }
}
