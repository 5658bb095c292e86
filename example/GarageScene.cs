using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using ParkingGame;

namespace ParkingExample
{
    /// <summary>The garage: browse the vehicles, buy or unlock them, steering, house ads, play.</summary>
    public static class GarageScene
    {
        public static void Build()
        {
            Scene.Begin();
            Scene.Shared();
            // A rewarded video watched to the end triggers UnlockVehicleVideo in this scene.
            AdsSystemController ads = Scene.Add<AdsSystemController>(Scene.Obj("AdsSystemController"), "rewardedVideoEvent", "UnlockVehicleVideo");
            GameObject mainCamera = Scene.Obj("MainCamera");
            mainCamera.AddComponent<Camera>();
            var views = new Transform[3];
            // There is one camera position per vehicle, 10 units apart on x, and index i is
            // vehicle i.
            for (int i = 0; i < views.Length; i++)
            {
                views[i] = Scene.Obj("View" + i).transform;
                views[i].position = new Vector3(i * 10, 2, -6);
            }
            HorizontalScrollSnap snap = Scene.Add<HorizontalScrollSnap>(Scene.Obj("ScrollSnap"));
            ScrollVehicles scroll = Scene.Add<ScrollVehicles>(Scene.Obj("ScrollVehicles"), "scrollSnap", snap);
            UnlockVehicle unlockVehicle = Scene.Add<UnlockVehicle>(Scene.Obj("UnlockVehicle"));
            GarageController garage = Scene.Add<GarageController>(Scene.Obj("GarageController"));
            CameraVehicles cameraVehicles = Scene.Add<CameraVehicles>(Scene.Obj("CameraVehicles"),
                "ScrollVehicles", scroll, "GarageController", garage, "mainCamera", mainCamera.transform, "positions", views);

            GameObject holder = Scene.Holder();
            GameObject unlockDialog = Scene.Dialog("UnlockVehicleDialog", holder);
            Scene.Add<CarPrice>(Scene.Label("CarPrice", unlockDialog).gameObject);
            GameObject notEnoughPoints = Scene.Dialog("NotEnoughPointsDialog", holder);
            GameObject houseAdDialog = Scene.Dialog("HouseAdDialog", holder);
            // The order of this call sets the slots. The house ad, passed seventh, lands in slot
            // 6, while Dialog2 to Dialog5 only fill slots 2 to 5.
            Dialogs dialogs = Scene.MakeDialogs(holder, unlockDialog, notEnoughPoints,
                Scene.Dialog("Dialog2", holder), Scene.Dialog("Dialog3", holder), Scene.Dialog("Dialog4", holder), Scene.Dialog("Dialog5", holder), houseAdDialog);
            Scene.Button("Confirm", unlockDialog, garage.DoUnlockVehicleClick);
            Scene.Button("Cancel", unlockDialog, dialogs.CloseLastDialog);
            Scene.Button("Close", notEnoughPoints, dialogs.CloseLastDialog);

            GameObject videoBox = Scene.Obj("VideoUnlock");
            Text watchMore = Scene.Label("WatchMore", videoBox);
            Scene.Button("WatchVideo", videoBox, ads.ShowRewardedVideo);
            garage.CameraVehicles = cameraVehicles;
            garage.Dialogs = dialogs;
            garage.UnlockVehicle = unlockVehicle;
            garage.playButton = Scene.Button("Play");
            garage.unlockButton = Scene.Button("Unlock");
            garage.priceOwnedTextBox = Scene.Label("Price", null);
            garage.viewAdsBeforeUnlock = watchMore;
            garage.unlockVideoVehicleBox = videoBox;
            // Both arrays are indexed by vehicle and need one entry per view. Vehicle 0 has 0 in
            // each.
            garage.vehiclePrices = new[] { 0, 150, 300 };
            garage.vehiclePricesVideo = new[] { 0, 2, 3 };
            Scene.Button("Next", null, cameraVehicles.Next);
            Scene.Button("Previous", null, cameraVehicles.Previous);
            Scene.Add<CoinsHUD>(Scene.Label("Coins", null).gameObject);

            GameObject steering = Scene.Obj("Steering");
            Dropdown dropdown = Scene.Add<Dropdown>(steering);
            // The option order sets the index that Host's choose command takes: 0 is Default and 2
            // is Steering Wheel.
            foreach (string option in new[] { "Default", "Accelerometer", "Steering Wheel" })
                dropdown.options.Add(new Dropdown.OptionData { text = option });
            Scene.Add<SettingsSteering>(steering);

            HouseAds(dialogs, houseAdDialog);
            Scene.readouts.Add(() => "vehicle " + cameraVehicles.currentView + ", scroll page " + snap.CurrentPage);
        }

        /// <summary>
        /// The house ad in slot 6 of the garage's dialogs; the exit ad with dialogs of its own, so
        /// that closing it quits; the house icon.
        /// </summary>
        private static void HouseAds(Dialogs dialogs, GameObject houseAdDialog)
        {
            GameObject image = Scene.Button("AdImage", houseAdDialog);
            image.AddComponent<Image>();
            HouseAd houseAd = Scene.Add<HouseAd>(Scene.Obj("HouseAd"), "Dialogs", dialogs, "image", image, "showAd", true);
            Scene.Button("CloseAd", houseAdDialog, houseAd.CloseAd);

            GameObject exitHolder = Scene.Holder("ExitDialogsHolder");
            GameObject exitDialog = Scene.Dialog("ExitAdDialog", exitHolder);
            GameObject exitImage = Scene.Button("ExitAdImage", exitDialog);
            exitImage.AddComponent<Image>();
            // The one exit dialog fills all seven slots, so whichever slot HouseAd opens shows it.
            Dialogs exitDialogs = Scene.MakeDialogs(exitHolder, exitDialog, exitDialog, exitDialog, exitDialog, exitDialog, exitDialog, exitDialog);
            HouseAd exitAd = Scene.Add<HouseAd>(Scene.Obj("ExitAd"), "Dialogs", exitDialogs, "image", exitImage, "isExitAd", true);
            Scene.Button("CloseExitAd", exitDialog, exitAd.CloseAd);
            Scene.Button("Exit", null, exitAd.ClickExit);

            GameObject houseIcon = Scene.Button("HouseIcon");
            GameObject icon = Scene.Obj("Icon", houseIcon);
            Image iconImage = Scene.Add<Image>(icon);
            Scene.Add<HouseIcon>(houseIcon, "indexNumber", 1);
            Scene.readouts.Add(() => "house ads shown " + RemoteSettings.houseAdShowTimesCounter + ", ad image " + (image.GetComponent<Image>().sprite != null ? "set" : "none")
                + ", house icon " + (icon.activeInHierarchy && iconImage.sprite != null ? "shown" : "hidden"));
        }
    }
}
