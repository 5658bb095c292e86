using UnityEngine;
using UnityEngine.UI;

namespace ParkingExample
{
    /// <summary>The missions: the chosen vehicle's five levels and the completed count per vehicle.</summary>
    public static class MissionsScene
    {
        public static void Build()
        {
            Scene.Begin();
            Scene.Shared();
            // There is one button per level of the chosen vehicle. Each button's own
            // SelectLevel.Click is hooked to its onClick.
            for (int n = 1; n <= 5; n++)
            {
                GameObject button = Scene.Button("Level" + n);
                Scene.Add<Text>(button);
                button.GetComponent<Button>().onClick.AddListener(Scene.Add<SelectLevel>(button).Click);
            }
            for (int vehicle = 0; vehicle < 3; vehicle++)
                Scene.Add<TotalPassedLevels>(Scene.Label("Levels" + vehicle, null).gameObject);
        }
    }
}
