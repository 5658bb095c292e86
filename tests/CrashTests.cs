/*
 * Tests of a crash against traffic in level 0. The pre-crash dialog freezes the car, the timer and
 * the traffic. Closing that dialog leads to the try-again dialog. The rewind button plays the car
 * and the timer back about three seconds, then frees the car. Each test enters the level with
 * PlayLevel, drives it with Run command strings and reads results from the text that the show
 * command prints. Seconds, CarZ and Moving pull the timer, the car's z position and the lines that
 * should stop moving out of that text, so states before and after a command can be compared.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Advertisements;
using Xunit;

namespace ParkingTests
{
    public class CrashTests : GameTest
    {
        /// <summary>A time text (mm:ss:hundredths) of the shown scene, in seconds.</summary>
        private static double Seconds(string show, string name)
        {
            // The groups capture minutes, seconds and hundredths. A name missing from the text
            // leaves the groups empty, so int.Parse throws and the test fails.
            Match m = Regex.Match(show, "text " + name + @": (\d+):(\d+):(\d+)");
            // For example 01:02:50 gives 1 * 60 + 2 + 50 / 100.0 = 62.5. The 100.0 keeps the
            // hundredths from integer division.
            return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value) + int.Parse(m.Groups[3].Value) / 100.0;
        }

        /// <summary>
        /// The pattern names Car1 literally and takes the third coordinate of its position.
        /// </summary>
        private static double CarZ(string show) => double.Parse(Regex.Match(show, @"car Car1 at \(\S+ \S+ (\S+)\)").Groups[1].Value);

        /// <summary>The timer and traffic lines, which stand still once stopped.</summary>
        private static string Moving(string show) => string.Join("\n", show.Split('\n').Where(l => l.StartsWith("traffic") || l.StartsWith("text Timer")));

        [Fact]
        public void CrashFreezesTheGameAndClosingOpensTryAgain()
        {
            PlayLevel(0);
            // Without the checkpoints, the crash comes with the timer running but the level
            // unfinished.
            string show = Run("press Gas", "drive 20", "wait 0.3", "hit TrafficItem0", "wait 0.1", "show");
            Assert.Contains("dialog PreCrashDialog", show);
            Assert.Contains("button RewindTime", show);
            Assert.Contains("speed 0 frozen", show);
            Assert.Contains("steering image alpha 0", show);
            // Two shows 0.3 seconds apart must agree on timer and traffic lines. This proves that
            // time stopped, not only the car.
            Assert.Equal(Moving(show), Moving(Run("wait 0.3", "show")));
            // While the dialog is up, the gas button's handler is inactive, so the host reports
            // that instead of pressing.
            Assert.Equal("no active IPointerDownHandler Gas", Run("press Gas"));
            show = Run("click Close", "show");
            Assert.Contains("dialog TryAgainDialog", show);
            Assert.DoesNotContain("PreCrashDialog", show);
        }

        [Fact]
        public void RewindPlaysTheCarAndTimerBackAndTheNextGasResumesFromThere()
        {
            PlayLevel(0);
            // Passing all three checkpoints before the crash leaves only the parking zones to
            // finish the level, which the later gas press relies on.
            string crash = Run("press Gas", "drive 20", "wait 0.3", "enter Checkpoint1 Player", "enter Checkpoint2 Player",
                "enter Checkpoint3 Player", "wait 3.3", "hit TrafficItem0", "wait 0.1", "show");
            // Parked during the rewind: not reported while isRewind is set.
            string during = Run("click RewindTime", "enter FrontZone FrontCarZone", "enter RearZone RearCarZone", "wait 1", "show");
            Assert.DoesNotContain("dialog", during);
            Assert.Contains("frozen", during);
            // During the rewind the timer is at least one second, yet at least half a second below
            // the crash time, so it is running backwards.
            Assert.InRange(Seconds(during, "Timer"), 1, Seconds(crash, "Timer") - 0.5);
            Assert.InRange(CarZ(during), 5, CarZ(crash) - 2);

            // Three seconds back from the crash, the car is free, the controls show.
            string end = Run("wait 2.5", "show");
            Assert.Contains("speed 0 free", end);
            Assert.Contains("steering image alpha 1", end);
            Assert.DoesNotContain("dialog", end);
            double rewound = Seconds(end, "Timer");
            // The rewind ends about three seconds back from the crash, with 0.2 seconds allowed
            // either way.
            Assert.InRange(rewound, Seconds(crash, "Timer") - 3.2, Seconds(crash, "Timer") - 2.8);
            Assert.InRange(CarZ(end), 0.5, CarZ(crash) - 15);

            // The gas press clears isRewind: the parking counts, timed from the rewound time.
            string done = Run("press Gas", "wait 0.1", "show");
            Assert.Contains("dialog LevelCompletedDialog", done);
            // The finished time counts on from the rewound timer, adding at most the 0.1 seconds
            // waited.
            Assert.InRange(Seconds(done, "YourTime"), rewound, rewound + 0.1);
        }

        [Fact]
        public void RewoundBackUnderTheTargetTheParkingEarnsThreeStars()
        {
            PlayLevel(0);
            Run("press Gas", "drive 20", "wait 0.3", "enter Checkpoint1 Player", "enter Checkpoint2 Player", "enter Checkpoint3 Player",
                "wait 3.3", "hit TrafficItem0", "wait 0.1", "click RewindTime", "wait 3.5", "press Gas", "wait 0.2");
            string done = Run("enter FrontZone FrontCarZone", "enter RearZone RearCarZone", "wait 0.1", "show");
            // The rewind took the timer back under the level's target, so the full 200 points and
            // three stars are paid.
            Assert.Contains("text LevelPoints: 200", done);
            Assert.Contains("stars shown 3", done);
        }

        [Fact]
        public void RewindWithNothingRecordedJustFreesTheCar()
        {
            PlayLevel(0);
            // A crash before gas was pressed leaves nothing recorded to play back.
            string show = Run("hit TrafficItem0", "click RewindTime", "wait 0.1", "show");
            Assert.Contains("text Timer: 00:00:00", show);
            Assert.Contains("speed 0 free", show);
            // An empty output means the press went through to the freed car.
            Assert.Equal("", Run("press Gas"));
        }

        [Fact]
        public void RewindButtonHidesWithoutAVideo()
        {
            // Overrides the true set by GameTest's constructor before the level loads.
            Advertisement.ready = false;
            PlayLevel(0);
            string show = Run("hit TrafficItem0", "show");
            Assert.Contains("dialog PreCrashDialog", show);
            Assert.DoesNotContain("RewindTime", show);
        }
    }
}
