/*
 * Tests of the house ad, the exit ad and the house icon, which the program downloads at start.
 * Serve starts the HouseAdServer library's server on a free port and points HttpClient's default
 * proxy at it, so requests reach it. Without Serve, requests go to the closed port that GameTest
 * sets. Printed captures console output during commands, so requests and opened addresses can be
 * read. Dispose clears HouseIcon's private static flag after each test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using HouseAdServer;
using ParkingGame;
using Xunit;

namespace ParkingTests
{
    /// <summary>
    /// House ad, exit ad and house icon, with the house-ad server stand-in on a free loopback port
    /// or without it. HouseIcon keeps its sprite in statics for the process's life: each test
    /// clears it after, as a new run would start.
    /// </summary>
    public class HouseAdTests : GameTest, IDisposable
    {
        private const string Click = "OpenURL http://sylevo.example/ios/click.php?id=com.example.parking&action=";

        /// <summary>
        /// Reflection resets the private static field so that the next test starts with no icon
        /// ready.
        /// </summary>
        public void Dispose() =>
            typeof(HouseIcon).GetField("isReady", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

        private static TcpListener Serve()
        {
            // Port 0 lets the system pick a free port, which LocalEndpoint then reports.
            TcpListener server = Server.Start(0);
            HttpClient.DefaultProxy = new WebProxy("http://" + server.LocalEndpoint);
            return server;
        }

        /// <summary>Runs the commands; returns what was printed meanwhile.</summary>
        private string Printed(params string[] commands)
        {
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            // A synchronized writer serializes writes that come from more than one thread.
            Console.SetOut(TextWriter.Synchronized(printed));
            Run(commands);
            Console.SetOut(console);
            return printed.ToString();
        }

        [Fact]
        public void HouseAdOpensWithTheDownloadedImageAndItsClickOpensTheAddress()
        {
            using TcpListener server = Serve();
            // The 1.5-second wait covers the image download and the ad's opening.
            Assert.Contains("GET http://sylevo.example/ios/images/parking_landscape-android.jpg", Printed("wait 1.5"));
            string shown = Run("show");
            Assert.Contains("dialog HouseAdDialog", shown);
            Assert.Contains("button AdImage", shown);
            Assert.Contains("house ads shown 1, ad image set", shown);

            // The click opens the address with the housead-android action and closes the dialog.
            Assert.Contains(Click + "housead-android", Printed("click AdImage"));
            Assert.DoesNotContain("dialog", Run("show"));
        }

        [Fact]
        public void ExitShowsTheReadyAdEvenPastTheCapAndClosingItQuits()
        {
            using TcpListener server = Serve();
            Run("wait 1.5", "click CloseAd");
            // The show counter is set to its maximum, yet the ready exit ad still opens.
            RemoteSettings.houseAdShowTimesCounter = RemoteSettings.houseAdShowTimesMax;
            Assert.Contains("dialog ExitAdDialog\nbutton ExitAdImage", Run("click Exit", "show"));
            // The program keeps running until the exit ad is closed.
            Assert.False(host.ended);
            Run("click CloseExitAd");
            Assert.True(host.ended);
        }

        [Fact]
        public void WithoutTheServerNoAdNorIconShowsAndExitQuitsAtOnce()
        {
            string shown = Run("wait 1.5", "show");
            Assert.DoesNotContain("dialog", shown);
            Assert.DoesNotContain("button HouseIcon", shown);
            Assert.Contains("house ads shown 0, ad image none, house icon hidden", shown);
            Run("click Exit");
            Assert.True(host.ended);
        }

        [Fact]
        public void HouseIconShowsTheDownloadedIconAndItsClickOpensTheAddress()
        {
            using TcpListener server = Serve();
            Assert.Contains("GET http://sylevo.example/ios/house_icon/parking_1-android.png", Printed("wait 1.5"));
            Assert.Contains("house icon shown", Run("show"));
            Assert.Contains(Click + "houseicon-android&index=1", Printed("click HouseIcon"));
        }
    }
}
