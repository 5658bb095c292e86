/*
 * Tests of the first start and the splash, then the plain and typed EventManager classes together
 * with EventSample. The first-start checks rely on GameTest having deleted saved data and set
 * firstRun before the host started.
 */
using System;
using ParkingExample;
using ParkingGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ParkingTests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void FirstStartUnlocksVehicleZeroAndItsLevelsOnce()
        {
            Assert.True(SaveSystem.IsLevelUnlocked(4));
            Assert.False(SaveSystem.IsLevelUnlocked(5));
            Assert.True(SaveSystem.IsVehicleUnlocked(0));
            Assert.False(SaveSystem.IsFirstRun());

            // A second start of the program reads the kept file and runs no setup.
            SaveSystem.SetSteering(2);
            // A new host on the same file starts again, and the saved steering 2 survives, so no
            // first-run setup ran.
            new Host(PlayerPrefs.FilePath).Start();
            Assert.Equal(2, SaveSystem.GetSteering());
        }

        [Fact]
        public void SplashLoadsTheGarage()
        {
            Assert.StartsWith("scene Start", Run("show"));
            Assert.StartsWith("scene Garage", Run("wait 1", "show"));
        }

        [Fact]
        public void EventManagersKeepSeparateTablesAndDropStoppedHandlers()
        {
            int plain = 0, typed = 0;
            Action handler = () => plain++;
            Action<int> typedHandler = n => typed += n;
            // The same key goes into the plain and the int manager, each of which keeps its own
            // table.
            EventManager.StartListening("Sample", handler);
            EventManager<int>.StartListening("Sample", typedHandler);

            EventManager.Trigger("Sample");
            EventManager<int>.Trigger("Sample", 5);
            // No string listener exists, so this trigger calls nothing.
            EventManager<string>.Trigger("Sample", "x");
            // Each handler ran once: plain counted 1 and typed added 5.
            Assert.Equal((1, 5), (plain, typed));

            EventManager.StopListening("Sample", handler);
            EventManager<int>.StopListening("Sample", typedHandler);
            EventManager.Trigger("Sample");
            EventManager<int>.Trigger("Sample", 5);
            // Stopped handlers are not called, so both counts stay the same.
            Assert.Equal((1, 5), (plain, typed));
        }

        [Fact]
        public void EventSampleFiresOnlyWhileItsButtonIsEnabled()
        {
            var go = new GameObject("Sample");
            Button button = go.AddComponent<Button>();
            EventSample sample = go.AddComponent<EventSample>();
            sample.MethodName = "SampleCalled";
            int calls = 0;
            Action handler = () => calls++;
            EventManager.StartListening("SampleCalled", handler);

            sample.Call();
            button.enabled = false;
            // With the button disabled, Call triggers nothing, so only the first call counts.
            sample.Call();
            EventManager.StopListening("SampleCalled", handler);
            Assert.Equal(1, calls);
        }
    }
}
