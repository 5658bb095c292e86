/*
 * Tests of the Game scene. They cover level setup from the saved vehicle and steering, the timer
 * and star countdown that gas starts, checkpoint order, and parking completion with its points,
 * coins and double-cash offer. They also cover the ad shown before scene changes, and pause. Park
 * is a fixed command sequence that passes the three checkpoints, enters both zones and prints the
 * scene. Timer reads the seconds and hundredths off the printed timer. Tests reach a level with
 * PlayLevel, then compare printed text before and after commands or check SaveSystem directly.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using ParkingExample;
using ParkingGame;
using UnityEngine.Advertisements;
using Xunit;

namespace ParkingTests
{
    public class GameTests : GameTest
    {
        /// <summary>Through the checkpoints in order into both parking zones.</summary>
        private static readonly string[] Park = { "enter Checkpoint1 Player", "enter Checkpoint2 Player", "enter Checkpoint3 Player",
            "enter FrontZone FrontCarZone", "enter RearZone RearCarZone", "wait 0.1", "show" };

        private static double Timer(string show)
        {
            // Only seconds and hundredths are captured and minutes are dropped. For example
            // 00:03:25 gives 3 + 25 / 100.0 = 3.25.
            Match m = Regex.Match(show, @"Timer: \d+:(\d+):(\d+)");
            return int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[2].Value) / 100.0;
        }

        [Fact]
        public void LevelSetupPlacesTheLevelsCarAndSetsSteering()
        {
            SaveSystem.SetSteering(1);
            // PlayLevel clicks Next 7 / 5 = 1 time and picks Level 7 % 5 + 1 = Level3, so this is
            // vehicle 1's third level.
            string game = PlayLevel(7);
            Assert.Contains("level 7 target 00:00:04 points 300, steering accelerometer True wheel False", game);
            Assert.Contains("car Car2 at (7.00, 0.00, 0.00) speed 0 free", game);
            Assert.Contains("checkpoints Checkpoint1 Checkpoint2,", game);

            // This goes back through the Garage with steering option 2 chosen. Level3 loads level
            // 7 again, so only the steering line should differ.
            Run("click Pause", "click Garage", "wait 0.2", "choose Steering 2", "click Play", "wait 0.1", "click Level3", "wait 0.3");
            Assert.Contains("steering accelerometer False wheel True", Run("show"));
        }

        [Fact]
        public void ASecondVehicleSelectionLeavesTheFirstInCharge()
        {
            PlayLevel(0);
            VehicleSelection first = VehicleSelection.instance;
            // Copies the object that carries the instance; after a frame the static must still
            // point to the original.
            UnityEngine.Object.Instantiate(first.gameObject);
            Run("wait 0.1");
            Assert.Same(first, VehicleSelection.instance);
        }

        [Fact]
        public void GasStartsTheTimerStarsDropAndOvertimeFails()
        {
            PlayLevel(0);
            Assert.Contains("Timer: 00:00:00", Run("wait 0.3", "show"));
            // After 1.5 seconds of play three stars remain, after 2.5 two, after 4.5 one, and by
            // 6.5 the level has failed.
            Assert.Contains("Stars: 3", Run("press Gas", "drive 10", "wait 1.5", "show"));
            Assert.Contains("Stars: 2", Run("wait 1", "show"));
            Assert.Contains("Stars: 1", Run("wait 2", "show"));
            string failed = Run("wait 2", "show");
            Assert.Contains("dialog TryAgainDialog", failed);
            Assert.Contains("speed 0 frozen", failed);
            // Failure freezes the car and leaves the gas button's handler inactive.
            Assert.StartsWith("no active", Run("press Gas"));
        }

        [Fact]
        public void CheckpointsInOrderLeadToTheFinal()
        {
            PlayLevel(0);
            // Taking Checkpoint1 makes the next two active.
            Assert.Contains("checkpoints Checkpoint2 Checkpoint3,", Run("enter Checkpoint1 Player", "show"));
            Assert.Contains("checkpoints FinalCheckpoint,", Run("enter Checkpoint2 Player", "enter Checkpoint3 Player", "show"));
        }

        [Fact]
        public void CheckpointOutOfOrderIsIgnored()
        {
            PlayLevel(0);
            // Entering Checkpoint2 and Checkpoint3 first changes nothing, since Checkpoint1 was
            // never passed.
            Assert.Contains("checkpoints Checkpoint1 Checkpoint2,", Run("enter Checkpoint2 Player", "enter Checkpoint3 Player", "show"));
        }

        [Fact]
        public void ParkingCompletesTheLevelAndPaysItsPoints()
        {
            PlayLevel(0);
            Run("press Gas", "drive 20");
            // Parking right after gas stays under level 0's two-second target and earns three
            // stars.
            string done = Run(Park);
            foreach (string line in new[] { "dialog LevelCompletedDialog", "text LevelPassed: LEVEL 1 PASSED", "text YourTime: 00:00:",
                "text TargetTime: 00:02:00", "text LevelPoints: 200", "text Coins: 200", "steering image alpha 0", "frozen", "stars shown 3" })
                Assert.Contains(line, done);
            // The timer stops at completion, so a later show reads the same time.
            Assert.Equal(Timer(done), Timer(Run("wait 0.2", "show")));
            // Three stars mark the level completed in the saved data, while two stars leave it
            // open.
            Assert.True(SaveSystem.GetLevelCompleted(0));
        }

        [Fact]
        public void TwoStarsPayHalfAndLeaveTheLevelOpen()
        {
            PlayLevel(0);
            // Waiting 2.3 seconds passes the two-second target, so parking pays 100 of the 200
            // points and two stars.
            Run("press Gas", "wait 2.3");
            string done = Run(Park);
            Assert.Contains("text LevelPoints: 100", done);
            Assert.Contains("stars shown 2", done);
            Assert.False(SaveSystem.GetLevelCompleted(0));
        }

        [Fact]
        public void ParkingTooFastCountsOnlyAfterAZoneIsReentered()
        {
            PlayLevel(0);
            // At drive 40 the zone entries do not count. Slowing to 20 is not enough on its own:
            // the level completes only once a zone is left and entered again.
            Run("press Gas", "drive 40");
            Assert.DoesNotContain("LevelCompletedDialog", Run(Park));
            Assert.DoesNotContain("LevelCompletedDialog", Run("drive 20", "wait 0.1", "show"));
            Assert.Contains("dialog LevelCompletedDialog", Run("leave RearZone RearCarZone", "wait 0.1", "enter RearZone RearCarZone", "wait 0.1", "show"));
        }

        [Fact]
        public void DoubleCashPaysAgainOnceAndOnlyBelowTheBest()
        {
            PlayLevel(0);
            Run("press Gas");
            // The first completion of the level offers double cash.
            Assert.Contains("button DoubleCash", Run(Park));
            string doubled = Run("click DoubleCash", "show");
            // The click doubles the 200 coins to 400 and removes the button, so it pays once.
            Assert.Contains("text Coins: 400", doubled);
            Assert.DoesNotContain("button DoubleCash", doubled);

            // After a restart, the same parking brings no offer, since double cash is shown only
            // below the level's best.
            Run("click Pause", "click Restart", "wait 0.2", "press Gas");
            Assert.DoesNotContain("button DoubleCash", Run(Park));
        }

        [Fact]
        public void DoubleCashHiddenWithoutAVideo()
        {
            PlayLevel(0);
            // Set after the level has loaded, so that only the end-of-level dialog finds no video
            // ready.
            Advertisement.ready = false;
            Run("press Gas");
            Assert.DoesNotContain("button DoubleCash", Run(Park));
        }

        [Fact]
        public void NextLevelRestartLevelsAndGarageLoadAfterAnAd()
        {
            // Console output is captured to count the ad lines the program prints.
            TextWriter output = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            PlayLevel(0);
            Run("press Gas");
            Run(Park);
            // Execute runs this single command, so the Loading text is caught before the next
            // level appears.
            host.Execute("click NextLevel");
            Assert.Contains("text Loading: LOADING...", Host.Show());
            Assert.Contains("level 1 target", Run("wait 0.2", "show"));
            Assert.Contains("level 1 target", Run("click Pause", "click Restart", "wait 0.2", "show"));
            Assert.StartsWith("scene Missions", Run("click Pause", "click Levels", "wait 0.2", "show"));
            Assert.StartsWith("scene Garage", Run("click Level1", "wait 0.2", "click Pause", "click Garage", "wait 0.2", "show"));
            Console.SetOut(output);
            // Of the five scene changes, the four that the test's name lists each print one ad
            // line.
            Assert.Equal(4, Regex.Matches(log.ToString(), "Ad video shown").Count);
        }

        [Fact]
        public void NextLevelAfterTheLastGoesToMissions()
        {
            // Level 14 is vehicle 2's fifth level: PlayLevel clicks Next twice and picks Level5.
            Assert.Contains("car Car3 at (14.00", PlayLevel(14));
            Run("press Gas");
            Run(Park);
            // With no level after the last, NextLevel opens the Missions scene.
            Assert.StartsWith("scene Missions", Run("click NextLevel", "wait 0.2", "show"));
        }

        [Fact]
        public void PauseStopsAllAndResumeContinuesTheTimer()
        {
            PlayLevel(0);
            string paused = Run("press Gas", "drive 10", "wait 0.5", "click Pause", "wait 0.5", "show");
            Assert.Contains("dialog PauseDialog", paused);
            Assert.DoesNotContain("TryAgainDialog", paused);
            Assert.Contains("frozen", paused);
            Assert.StartsWith("no active", Run("press Gas"));

            string resumed = Run("click Resume", "show");
            Assert.DoesNotContain("PauseDialog", resumed);
            Assert.Contains("free", resumed);
            // Only the 0.3 seconds after gas count; the 0.5 seconds spent paused add nothing, so
            // the difference lies between 0.25 and 0.45.
            Assert.InRange(Timer(Run("press Gas", "wait 0.3", "show")) - Timer(paused), 0.25, 0.45);
        }

        [Fact]
        public void InvincibleModeOpensItsDialog()
        {
            PlayLevel(0);
            Assert.Contains("dialog InvincibleModeDialog", Run("click InvincibleMode", "show"));
        }
    }
}
