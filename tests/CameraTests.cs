/*
 * Drives a level through text commands and checks its two cameras: which one is on, the orbit
 * camera's yaw and pitch as it turns between views, and the follow camera's z after a handover.
 * Each helper call runs its commands through the shared test base and reads the reply to "show"
 * with one regular expression, so every test depends on that line's exact wording.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace ParkingTests
{
    public class CameraTests : GameTest
    {
        /// <summary>The camera that is on, the orbit camera's yaw and pitch, the follow camera's z.</summary>
        private (string on, float yaw, float pitch, float z) Camera(params string[] commands)
        {
            // The follow camera's position is matched as three space-separated tokens inside
            // parentheses, and only the third is kept as z.
            Match m = Regex.Match(Run(commands), @"camera (\w+) yaw (\S+) pitch (\S+), follow camera at \(\S+ \S+ (\S+)\)");
            return (m.Groups[1].Value, float.Parse(m.Groups[2].Value), float.Parse(m.Groups[3].Value), float.Parse(m.Groups[4].Value));
        }

        [Fact]
        public void SpawnTurnsTheOrbitCameraBackAndSwitchesItOff()
        {
            PlayLevel(0);
            var c = Camera("show");
            // Right after spawning, the orbit camera's yaw and pitch are back at 0 and 20 while
            // the follow camera is the one on.
            Assert.Equal(("follow", 0f, 20f), (c.on, c.yaw, c.pitch));
            Assert.False(GameObject.Find("CarCamera").GetComponent<AudioListener>().enabled);
        }

        [Fact]
        public void FrontLeftRightTurnTheShorterWayAndStop()
        {
            PlayLevel(0);
            var c = Camera("click Right", "wait 0.7", "show");
            Assert.Equal("orbit", c.on);
            Assert.InRange(c.yaw, 300, 355);
            // Going from 0 to 270, the yaw passed through 300..355 rather than 90, so it took the
            // shorter way down through 360. After the longer wait it rests exactly at 270, and
            // clicking Right again leaves it there.
            Assert.Equal(270, Camera("wait 1.3", "click Right", "wait 0.3", "show").yaw);
            // From 270 to 180 the yaw passes through 215..260 and then stops exactly at 180.
            Assert.InRange(Camera("click Front", "wait 0.7", "show").yaw, 215, 260);
            c = Camera("wait 1.5", "show");
            Assert.Equal(("orbit", 180f), (c.on, c.yaw));
        }

        [Fact]
        public void TopRaisesThePitchAndAnotherViewLowersIt()
        {
            PlayLevel(0);
            var c = Camera("click Top", "wait 1.6", "show");
            Assert.Equal(("orbit", 90f), (c.on, c.pitch));
            Assert.Equal(25, Camera("click Left", "wait 1.6", "show").pitch);
        }

        [Fact]
        public void BackHandsThePoseToTheFollowCameraAndHides()
        {
            PlayLevel(0);
            var c = Camera("click Right", "wait 1.8", "click Back", "wait 0.5", "show");
            Assert.InRange(c.yaw, 285, 345);
            // Polls in 0.01-second steps, at most 300 times, so that the z read next comes from
            // the first frame after the follow camera is on.
            for (int i = 0; i < 300 && c.on == "orbit"; i++)
                c = Camera("wait 0.01", "show");
            // The follow camera starts at the orbit camera's place on the car, then falls back behind it.
            Assert.InRange(c.z, -1, 0);
            c = Camera("wait 1", "show");
            Assert.Equal(("follow", 0f), (c.on, c.yaw));
            Assert.InRange(Camera("click Back", "wait 0.1", "show").z, -6.1, -5.5);
        }
    }
}
