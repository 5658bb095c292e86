using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using InitScriptName;
using ParkingGame;

namespace ParkingExample
{
    /// <summary>
    /// The game: fifteen levels (five per vehicle), three cars, the HUD and the game's dialogs,
    /// traffic, semaphores and a gate barrier.
    /// </summary>
    public static class GameScene
    {
        /// <summary>
        /// Builds the game scene. Each readout added below is evaluated on every show, so it
        /// reports the state after the latest command.
        /// </summary>
        public static void Build()
        {
            Scene.Begin();
            Scene.Shared();
            // A rewarded video watched to the end triggers StartRewind in this scene. The garage
            // sets UnlockVehicleVideo instead.
            Scene.Add<AdsSystemController>(Scene.Obj("AdsSystemController"), "rewardedVideoEvent", "StartRewind");
            Scene.Add<FreeCoinsVideo>(Scene.Obj("FreeCoinsVideo"));
            GameObject mainCamera = Scene.Obj("MainCamera");
            mainCamera.AddComponent<Camera>();
            SmoothFollowCamera follow = Scene.Add<SmoothFollowCamera>(mainCamera);

            // The array index is the vehicle number, so Car1 sits at index 0 and Car3 at index 2.
            GameObject[] cars = Enumerable.Range(0, 3).Select(Car).ToArray();
            Scene.Add<VehicleSelection>(Scene.Obj("VehicleSelection"), "vehicles", cars, "mainCamera", follow);
            // Fifteen levels, five per vehicle. Level(i) uses i % 5 for its points and target
            // time, so levels 1, 6 and 11 match.
            Scene.Add<LevelsController>(Scene.Obj("LevelsController"), "levels", Enumerable.Range(0, 15).Select(Level).ToArray());
            CameraManager cameras = Scene.Add<CameraManager>(Scene.Obj("CameraManager"));

            Text stars = Scene.Label("Stars", null, "3");
            Scene.Add<GameTimer>(Scene.Label("Timer", null, "00:00:00").gameObject, "stars", stars);

            GameObject holder = Scene.Holder();
            GameObject preCrash = Scene.Dialog("PreCrashDialog", holder), tryAgain = Scene.Dialog("TryAgainDialog", holder),
                completed = Scene.Dialog("LevelCompletedDialog", holder), pause = Scene.Dialog("PauseDialog", holder),
                invincible = Scene.Dialog("InvincibleModeDialog", holder);
            // The argument order gives each dialog its slot, which the garage's house ad also
            // relies on. A new dialog should therefore go after the existing ones.
            Dialogs dialogs = Scene.MakeDialogs(holder, preCrash, tryAgain, completed, pause, invincible);
            GameEvents events = Scene.Add<GameEvents>(Scene.Obj("GameEvents"), "Dialogs", dialogs);

            Scene.Button("Close", preCrash, events.ClickClosePrecrash);
            Scene.Add<UI_FreeRewind>(Scene.Button("RewindTime", preCrash, events.ClickRewindTime));
            // The try-again and pause dialogs carry the same three buttons, wired to the same
            // handlers.
            foreach (GameObject dialog in new[] { tryAgain, pause })
            {
                Scene.Button("Restart", dialog, events.ClickRestart);
                Scene.Button("Garage", dialog, events.ClickGarage);
                Scene.Button("Levels", dialog, events.ClickLevels);
            }
            Scene.Button("Resume", pause, events.ResumeGame);
            // The invincible-mode dialog closes through Dialogs directly, not through GameEvents.
            Scene.Button("Close", invincible, dialogs.CloseLastDialog);

            GameObject starsAwarded = Scene.Obj("StarsAwarded", completed);
            // Star1 to Star3 sit under StarsAwarded. The checkpoint readout counts how many of
            // them are active.
            GameObject[] starObjects = Enumerable.Range(1, 3).Select(n => Scene.Obj("Star" + n, starsAwarded)).ToArray();
            Scene.Add<StarsController>(starsAwarded, "stars", starObjects);
            Scene.Add<UI_LevelPassed>(Scene.Label("LevelPassed", completed).gameObject);
            Scene.Add<UI_YourTime>(Scene.Label("YourTime", completed).gameObject);
            Scene.Add<UI_TargetTime>(Scene.Label("TargetTime", completed).gameObject);
            Scene.Add<UI_LevelPoints>(Scene.Label("LevelPoints", completed).gameObject);
            GameObject doubleCash = Scene.Button("DoubleCash", completed, events.ClickDoubleCash);
            Scene.Button("NextLevel", completed, events.ClickNextLevel);
            // One DoubleCash button is handed to both GameEvents and UI_DoubleCash, so both act on
            // the same object.
            Scene.Set(events, "doubleCashButton", doubleCash);
            Scene.Add<UI_DoubleCash>(Scene.Obj("UI_DoubleCash"), "doubleCashButton", doubleCash);

            GameObject gas = Scene.Obj("Gas"), brake = Scene.Obj("Brake"), steering = Scene.Obj("Steering");
            gas.AddComponent<Image>();
            Scene.Add<CarMoved>(gas);
            brake.AddComponent<Image>();
            steering.AddComponent<Image>();
            Scene.Add<SteeringFix>(steering, "Dialogs", dialogs);
            Scene.Add<UI_Controlls_RewindHide>(Scene.Obj("Controls"), "gas", gas, "brake", brake);
            Scene.Add<CoinsHUD>(Scene.Label("Coins", null).gameObject);
            Scene.Button("Pause", null, events.PauseGame);
            Scene.Button("InvincibleMode", null, events.ClickInvincibleMode);
            Scene.Button("Front", null, cameras.SetFrontCamera);
            Scene.Button("Left", null, cameras.SetLeftCamera);
            Scene.Button("Right", null, cameras.SetRightCamera);
            Scene.Button("Top", null, cameras.SetTopCamera);
            Scene.Button("Back", null, cameras.SetBackCamera);

            Traffic();
            Semaphores();
            GateBarrier();

            Scene.readouts.Add(() => string.Format("level {0} target {1} points {2}, steering accelerometer {3} wheel {4}, steering image alpha {5}",
                StaticHelper.instance.currentLevel, StaticHelper.instance.targetTime, StaticHelper.instance.levelPoints,
                RCC_Settings.Instance.useAccelerometerForSteering, RCC_Settings.Instance.useSteeringWheelForSteering, steering.GetComponent<Image>().color.a));
            Scene.readouts.Add(() => string.Join("\n", cars.Where(c => c.activeInHierarchy).Select(c => string.Format("car {0} at {1} speed {2} {3}",
                c.name, c.transform.position, c.GetComponent<RCC_CarControllerV3>().speed,
                c.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll ? "frozen" : "free"))));
            // A checkpoint is listed while it is active and its renderer is enabled, so hidden
            // ones drop out. FinalCheckpoint has no TriggerAction and is listed by name. Every
            // TriggerAction object built here also has a MeshRenderer, which this lookup needs.
            Scene.readouts.Add(() => "checkpoints " + string.Join(" ", Engine.sceneObjects
                .Where(o => o.activeInHierarchy && (o.GetComponent<TriggerAction>() != null && o.GetComponent<MeshRenderer>().enabled || o.name == "FinalCheckpoint"))
                .Select(o => o.name)) + ", stars shown " + starObjects.Count(s => s.activeInHierarchy));
            Scene.readouts.Add(() =>
            {
                // GameObject.Find returns only active objects, so with no car active there is no
                // orbit camera to report.
                GameObject orbit = GameObject.Find("CarCamera");
                if (orbit == null)
                    return "camera follow";
                Vector3 angles = orbit.transform.localRotation.eulerAngles;
                return string.Format("camera {0} yaw {1:0} pitch {2:0}, follow camera at {3}",
                    orbit.GetComponent<Camera>().enabled ? "orbit" : "follow", angles.y, angles.x, mainCamera.transform.position);
            });
        }

        private static GameObject Car(int vehicle)
        {
            GameObject car = Scene.Obj("Car" + (vehicle + 1), null, false);
            // Host finds the car to drive or hit by the Player tag.
            car.tag = "Player";
            car.AddComponent<Rigidbody>();
            car.AddComponent<Collider>();
            RCC_CarControllerV3 controller = Scene.Add<RCC_CarControllerV3>(car);
            // The parking size grows with the vehicle: 5 units long for Car1, 7 for Car3. The
            // camera distance likewise goes 6, 7, 8.
            Scene.Add<CarManager>(car, "_car", controller, "_parkingSize", new Vector3(2.5f, 2f, 5f + vehicle));
            Scene.Add<SmoothFollowCameraConfig>(car, "distance", 6f + vehicle);
            Scene.Add<TimeRewind>(car);
            Scene.Obj("FrontCarZone", car).AddComponent<Collider>();
            Scene.Obj("RearCarZone", car).AddComponent<Collider>();
            GameObject carCamera = Scene.Obj("CarCamera", car);
            // A 20 degree turn about x tilts the orbit camera down toward the car.
            carCamera.transform.localRotation = Quaternion.Euler(20, 0, 0);
            carCamera.AddComponent<Camera>();
            carCamera.AddComponent<AudioListener>();
            Scene.Add<UltimateOrbitCamera>(carCamera);
            return car;
        }

        /// <summary>Level i: points and a target time of 2 to 6 s, start, three checkpoints, parking.</summary>
        private static GameObject Level(int i)
        {
            GameObject level = Scene.Obj("Level" + (i + 1));
            // For level 8 (i = 7) this gives 200 + 50 * 2 = 300 points and a target of 00:00:04.
            // Because of i % 5, the seconds stay within 2 to 6, a single digit, which the fixed
            // "00:00:0" prefix needs.
            Scene.Add<LevelController>(level, "points", 200 + 50 * (i % 5), "time", "00:00:0" + (2 + i % 5));
            GameObject start = Scene.Obj("StartPosition", level);
            start.AddComponent<MeshRenderer>();
            // Levels stand one unit apart on x.
            start.transform.position = new Vector3(i, 0, 0);

            GameObject final = Scene.Obj("FinalCheckpoint", level);
            final.transform.position = new Vector3(i, 0, 30);
            ParkingZone front = Scene.Add<ParkingZone>(Scene.Obj("FrontZone", final), "_zoneType", ParkingZoneType.FrontCarZone);
            ParkingZone rear = Scene.Add<ParkingZone>(Scene.Obj("RearZone", final), "_zoneType", ParkingZoneType.RearCarZone);
            Scene.Add<FinalCheckpoint>(final, "_frontZone", front, "_rearZone", rear);

            GameObject checkpoints = Scene.Obj("Checkpoints", level);
            var list = new List<GameObject>();
            for (int n = 1; n <= 3; n++)
            {
                GameObject checkpoint = Scene.Obj("Checkpoint" + n, checkpoints);
                // Checkpoint n sits at z = 8n (8, 16, 24), so all three come before the final
                // checkpoint at z 30.
                checkpoint.transform.position = new Vector3(i, 0, n * 8);
                checkpoint.AddComponent<MeshRenderer>();
                checkpoint.AddComponent<Collider>();
                checkpoint.AddComponent<TriggerAction>();
                list.Add(checkpoint);
            }
            Scene.Add<CheckpointManager>(checkpoints, "_firstCheckpoint", new Material { name = "first" },
                "_secondCheckpoint", new Material { name = "second" }, "_finalCheckpoint", final, "_checkpoints", list);
            return level;
        }

        /// <summary>Two looping paths of 20 and 8 units, and a traffic car prefab that never wakes.</summary>
        private static void Traffic()
        {
            GameObject prefabs = Scene.Obj("Prefabs", null, false);
            GameObject prefab = Scene.Obj("TrafficCar", prefabs);
            prefab.AddComponent<Collider>();
            SWS.splineMove move = Scene.Add<SWS.splineMove>(prefab, "speed", 1f);
            Scene.Add<MonoBehaviorCallback>(prefab);
            Scene.Add<TrafficItem>(prefab);
            var wheels = new List<Transform>();
            var frontWheels = new List<Transform>();
            // The readout below reads child 0 as a front wheel and child 2 as a rear wheel, so
            // this order must stay.
            foreach (string name in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" })
            {
                Transform wheel = Scene.Obj(name, prefab).transform;
                wheels.Add(wheel);
                if (name.StartsWith("WheelF"))
                    frontWheels.Add(wheel);
            }
            Scene.Add<WheelManager>(prefab, "_wheels", wheels, "_frontWheels", frontWheels, "_splineMove", move);

            // Path0 is a 5 by 5 loop, 20 units round. Path1 is a 2 by 2 loop, 8 units round.
            var paths = new List<SWS.PathManager>
            {
                Path("Path0", new Vector3(-20, 0, 40), 5, 5),
                Path("Path1", new Vector3(20, 0, 40), 2, 2)
            };
            Scene.Add<TrafficSpawnner>(Scene.Obj("TrafficSpawnner"), "_pathList", paths, "_preafabList", new List<GameObject> { prefab });
            Scene.readouts.Add(() => string.Join("\n", Engine.sceneObjects.Where(o => o.activeInHierarchy && o.GetComponent<TrafficItem>() != null)
                .Select(o =>
                {
                    // The wheel roll is taken from the quaternion rather than from eulerAngles.x,
                    // which Unity keeps within ±90 degrees. For a turn about x alone, atan2(x, w)
                    // is half the angle, so multiplying by 360 / π gives degrees: a 270 degree
                    // roll gives 3π/4, hence 270. The steer term (y + 180) % 360 - 180 maps 0..360
                    // to -180..180, so 350 becomes -10.
                    Quaternion rear = o.transform.GetChild(2).localRotation, steer = o.transform.GetChild(0).localRotation * Quaternion.Inverse(rear);
                    return string.Format("traffic {0} on {1} at {2} yaw {3:0} wheel {4:0} steer {5:0}", o.name, o.GetComponent<SWS.splineMove>().pathContainer.name,
                        o.transform.position, o.transform.rotation.eulerAngles.y, (System.MathF.Atan2(rear.x, rear.w) * 360 / System.MathF.PI + 360) % 360, (steer.eulerAngles.y + 180) % 360 - 180);
                })));
        }

        /// <summary>A closed rectangle of waypoints, width by depth from its corner.</summary>
        private static SWS.PathManager Path(string name, Vector3 corner, float width, float depth)
        {
            GameObject path = Scene.Obj(name);
            // The last waypoint repeats the corner so that the rectangle closes: five waypoints
            // make four sides.
            Vector3[] corners = { corner, corner + new Vector3(width, 0, 0), corner + new Vector3(width, 0, depth), corner + new Vector3(0, 0, depth), corner };
            Transform[] waypoints = corners.Select((c, n) =>
            {
                Transform waypoint = Scene.Obj("Waypoint" + n, path).transform;
                waypoint.position = c;
                return waypoint;
            }).ToArray();
            return Scene.Add<SWS.PathManager>(path, "waypoints", waypoints);
        }

        private static void Semaphores()
        {
            var semaphores = new List<Semaphore>();
            foreach (SemaphoreDirection direction in new[] { SemaphoreDirection.First, SemaphoreDirection.Second })
            {
                // The names come from the enum: SemaphoreFirst and SemaphoreSecond.
                GameObject light = Scene.Obj("Semaphore" + direction);
                light.AddComponent<MeshRenderer>();
                GameObject stopArea = Scene.Obj("StopArea" + direction, light);
                stopArea.AddComponent<Collider>();
                // Each texture is named so the readout can print which one is set as the emission
                // map.
                semaphores.Add(Scene.Add<Semaphore>(light, "_red", new Texture { name = "Red" }, "_orange", new Texture { name = "Orange" },
                    "_redAndOrange", new Texture { name = "RedAndOrange" }, "_green", new Texture { name = "Green" },
                    "_direction", direction, "_stopArea", stopArea));
            }
            GameObject manager = Scene.Obj("SemaphoreManager");
            manager.AddComponent<MeshRenderer>();
            Scene.Add<SemaphoreManager>(manager, "_semaphores", semaphores);
            Scene.readouts.Add(() => string.Join("\n", semaphores.Select(s =>
            {
                Material material = s.GetComponent<MeshRenderer>().materials[0];
                // Until an emission map is set, ?. yields null, which prints as an empty name.
                // Child 0 is the stop area, the only child built here.
                return string.Format("semaphore {0} {1} light {2}, stop area {3}", s.GetDirection(), material.GetTexture("_EmissionMap")?.name,
                    material.IsKeywordEnabled("_EMISSION") ? "on" : "off", s.transform.GetChild(0).gameObject.activeSelf ? "on" : "off");
            })));
        }

        private static void GateBarrier()
        {
            GameObject gate = Scene.Obj("GateBarrier");
            gate.transform.position = new Vector3(0, 0, 40);
            gate.AddComponent<MeshRenderer>();
            gate.AddComponent<Collider>();
            Transform barrier = Scene.Obj("Barrier", gate).transform;
            Scene.Add<ParkingGame.GateBarrier>(gate, "_gateBarrier", barrier);
            Scene.readouts.Add(() =>
            {
                float x = barrier.localRotation.eulerAngles.x;
                // Raising turns the barrier to negative x, which eulerAngles reports as 360 minus
                // the angle, so 330 reads as 30.0 raised. A small positive x such as 5 reads as
                // -5.0.
                return string.Format("barrier raised {0:0.0} degrees", x > 180 ? 360 - x : -x);
            });
        }
    }
}
