/*
 * Tests of traffic cars on two square paths, the traffic lights and the gate barrier in level 0.
 * Lines keeps printed lines of one kind, and All collects regex matches in order. Along turns each
 * traffic car's position into its distance around its square, so spacing and movement can be
 * checked.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace ParkingTests
{
    public class TrafficTests : GameTest
    {
        private static string Lines(string show, string kind) =>
            string.Join("\n", show.Split('\n').Where(l => l.StartsWith(kind)));

        /// <summary>
        /// Matches the path name and position part of a traffic line.
        /// </summary>
        private const string At = @"on \S+ at \(.*?\)";

        private static string[] All(string show, string pattern) => Regex.Matches(show, pattern).Select(m => m.Value).ToArray();

        /// <summary>Each car's distance along its square path (Path0: 5 from x -20, Path1: 2 from x 20; z from 40).</summary>
        private static ILookup<string, float> Along(string show) =>
            Regex.Matches(show, @"on (Path\d) at \((\S+), \S+, (\S+)\)").ToLookup(m => m.Groups[1].Value, m =>
            {
                // Sides are 5 for Path0 and 2 for Path1. x is shifted by 20, plus a further -40 on
                // Path1, and z by -40, so each square's start corner lands at 0, 0.
                float side = m.Groups[1].Value == "Path0" ? 5 : 2, x = float.Parse(m.Groups[2].Value) + 20 - (side == 2 ? 40 : 0), z = float.Parse(m.Groups[3].Value) - 40;
                // Where x >= z the distance is x + z; otherwise it is the perimeter 4 * side minus
                // x + z. Example: Path0 at (-17, 0, 44) gives x 3 and z 4, so 20 - 7 = 13.
                return x >= z ? x + z : 4 * side - x - z;
            });

        [Fact]
        public void CarsFillThePathsMoveAndStopOnCrashOrPause()
        {
            string start = Lines(PlayLevel(0), "traffic");
            ILookup<string, float> along = Along(start);
            // Path0 holds 12 cars and Path1 holds five.
            Assert.Equal(new[] { 12, 5 }, along.Select(p => p.Count()));
            foreach (var path in along)
            {
                float[] d = path.OrderBy(a => a).ToArray();
                // Gaps are taken between sorted distances, including the wrap from the last car to
                // the first plus the perimeter, and each must be at least 1.48.
                Assert.All(d.Zip(d.Skip(1).Append(d[0] + 4 * (path.Key == "Path0" ? 5 : 2)), (a, b) => b - a), gap => Assert.True(gap >= 1.48f, path.Key + " gap " + gap));
            }
            string moving = Lines(Run("wait 0.6", "show"), "traffic");
            // Every car's position changed within 0.6 seconds.
            Assert.All(All(moving, At).Zip(All(start, At)), p => Assert.NotEqual(p.First, p.Second));
            Assert.NotEqual(All(moving, "wheel \\d+"), All(start, "wheel \\d+"));
            // At least one car steers to a negative value.
            Assert.Matches(@"steer -[1-9]", start + moving);

            string crashed = Lines(Run("hit TrafficItem0", "show"), "traffic");
            // A crash freezes the traffic, and the rewind sets it moving again.
            Assert.Equal(crashed, Lines(Run("wait 0.3", "show"), "traffic"));
            Assert.NotEqual(crashed, Lines(Run("click RewindTime", "wait 0.3", "show"), "traffic"));

            string[] paused = All(Run("click Pause", "show"), At);
            Assert.Equal(paused, All(Run("wait 0.3", "show"), At));
            Assert.NotEqual(paused, All(Run("click Resume", "wait 0.3", "show"), At));
        }

        [Fact]
        public void LightsCycleAndStopAreasFollowRed()
        {
            string first = "semaphore First Green light on, stop area off\nsemaphore Second Red light on, stop area on";
            Assert.Equal(first, Lines(PlayLevel(0), "semaphore"));
            // After 11 seconds the lights show the same state as at start.
            Assert.Equal(first, Lines(Run("wait 11", "show"), "semaphore"));
            string seen = "";
            // Twenty-four samples taken 0.2 seconds apart, each appended only when it differs from
            // the last one kept.
            for (int i = 0; i < 24; i++)
            {
                string now = Lines(Run("wait 0.2", "show"), "semaphore");
                if (!seen.EndsWith(now))
                    seen += "\n" + now;
            }
            // The sequence must end with the first light going orange, the second red and orange,
            // then first red and second green, with stop areas on only under red.
            Assert.Matches(new Regex("First Green light off.*First Green light on.*First Orange light on, stop area off\nsemaphore Second RedAndOrange light on, stop area off\n" +
                "semaphore First Red light on, stop area on\nsemaphore Second Green light on, stop area off$", RegexOptions.Singleline), seen);
        }

        [Fact]
        public void BarrierRisesToEightyAndComesBackDown()
        {
            PlayLevel(0);
            float Angle(params string[] commands) => float.Parse(Regex.Match(Run(commands), @"barrier raised (\S+)").Groups[1].Value);
            // The barrier is roughly halfway after 0.8 seconds and at the full 80 after 1.8.
            Assert.InRange(Angle("enter GateBarrier Player", "wait 0.8", "show"), 36, 46);
            Assert.Equal(80, Angle("wait 1", "show"));
            Assert.InRange(Angle("leave GateBarrier Player", "wait 0.8", "show"), 34, 44);
            Assert.Equal(0, Angle("wait 1.2", "show"));

            // At 24 fps a step is over 2 degrees, so the last one passes level: it still stops there.
            Run("enter GateBarrier Player", "wait 2", "leave GateBarrier Player");
            // Sixty frames of 1/24 second make 2.5 seconds, long enough to bring the raised
            // barrier all the way down.
            for (int i = 0; i < 60; i++)
                Engine.Frame(1f / 24);
            Assert.Equal(0, Angle("show"));
        }
    }
}
