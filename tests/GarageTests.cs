/*
 * Tests of the Garage scene: paging through the three vehicles, buying one with points or videos,
 * the steering dropdown, escape closing dialogs while their backdrop fades, and Play. Unlock adds
 * points, waits past the Start scene and clicks Unlock on vehicle 1. Has asserts several parts of
 * one printed scene.
 */
using ParkingGame;
using Xunit;

namespace ParkingTests
{
    public class GarageTests : GameTest
    {
        /// <summary>With these points, Unlock on vehicle 1 (price 150).</summary>
        private string Unlock(int points)
        {
            SaveSystem.AddPoints(points, false);
            // The 0.7-second wait moves from the Start scene into the Garage before the clicks.
            return Run("wait 0.7", "click Next", "click Unlock", "show");
        }

        private static void Has(string shown, params string[] parts)
        {
            foreach (string part in parts)
                Assert.Contains(part, shown);
        }

        [Fact]
        public void NextAndPreviousWrapAndShowOwnedOrPrice()
        {
            // Previous from vehicle 0 wraps to the last vehicle, 2.
            string last = Run("wait 0.7", "click Previous", "show");
            Has(last, "vehicle 2, scroll page 2", "text Price: 300", "WATCH  3  MORE", "button Unlock");
            Assert.DoesNotContain("button Play", last);
            // Next from the last vehicle wraps back to vehicle 0, which is owned.
            string first = Run("click Next", "show");
            Has(first, "vehicle 0, scroll page 0", "text Price: OWNED", "button Play");
            Assert.DoesNotContain("WATCH", first);
        }

        [Fact]
        public void ConfirmedUnlockDeductsThePriceAndUnlocksTheLevels()
        {
            Has(Unlock(200), "dialog UnlockVehicleDialog", "text CarPrice: 150");
            // The 0.5-second wait lets the dialog holder finish fading out.
            string bought = Run("click Confirm", "wait 0.5", "show");
            // 200 points minus the price of 150 leaves 50.
            Has(bought, "text Coins: 50", "text Price: OWNED", "button Play", "DialogsHolder off");
            Assert.DoesNotContain("dialog", bought);
            // Vehicle 1 unlocks its levels 5 to 9, but not level 10.
            Assert.True(SaveSystem.IsLevelUnlocked(5) && SaveSystem.IsLevelUnlocked(9));
            Assert.False(SaveSystem.IsLevelUnlocked(10));
        }

        [Fact]
        public void TooFewPointsOpenNotEnoughPointsAndDeductNothing()
        {
            // One point short of 150, so nothing is bought.
            string shown = Unlock(149);
            Has(shown, "dialog NotEnoughPointsDialog", "text Coins: 149");
            Assert.DoesNotContain("UnlockVehicleDialog", shown);
            Assert.False(SaveSystem.IsVehicleUnlocked(1));
        }

        [Fact]
        public void EachVideoCountsDownAndTheLastUnlocks()
        {
            // Vehicle 1 starts with two videos to watch, so one watched leaves one.
            Assert.Contains("WATCH  1  MORE", Run("wait 0.7", "click Next", "click WatchVideo", "show"));
            // The last video unlocks the vehicle without spending any coins.
            Has(Run("click WatchVideo", "show"), "text Price: OWNED", "text Coins: 0");
            Assert.True(SaveSystem.IsVehicleUnlocked(1) && SaveSystem.IsLevelUnlocked(9));
        }

        [Fact]
        public void SteeringStartsOnTheSavedOptionAndSavesTheChosenOne()
        {
            SaveSystem.SetSteering(1);
            Assert.Contains("dropdown Steering: Accelerometer", Run("wait 0.7", "show"));
            Run("choose Steering 2");
            Assert.Equal(2, SaveSystem.GetSteering());
        }

        [Fact]
        public void EscapeClosesTheLastDialogAndTheHolderFadesInAndOut()
        {
            // Right after opening, the backdrop has only begun to fade in; 0.6 seconds later it
            // holds at 0.80.
            Assert.Contains("DialogsHolder alpha 0.03", Unlock(0));
            Assert.Contains("DialogsHolder alpha 0.80", Run("wait 0.6", "show"));
            string closing = Run("key escape", "show");
            Assert.DoesNotContain("dialog", closing);
            // Escape removes the dialog at once while the backdrop starts fading out.
            Assert.Contains("DialogsHolder alpha 0.77", closing);
            Assert.Contains("DialogsHolder off", Run("wait 0.6", "show"));

            // Reopened during the fade-out, the dialog and its backdrop stay.
            string reopened = Run("click Unlock", "key escape", "click Unlock", "wait 0.8", "show");
            Has(reopened, "dialog NotEnoughPointsDialog", "DialogsHolder alpha 0.80");
        }

        [Fact]
        public void PlaySavesTheShownVehicleAndLoadsMissions()
        {
            SaveSystem.UnlockVehicle(2);
            Run("wait 0.7", "click Previous");
            // Run singly, so the Loading text is seen before Missions loads.
            host.Execute("click Play");
            Assert.Contains("text Loading: LOADING...", host.Execute("show"));
            Assert.StartsWith("scene Missions", Run("wait 0.1", "show"));
            Assert.Equal(2, SaveSystem.GetSelectedVehicle());
        }
    }
}
