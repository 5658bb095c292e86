/*
 * Activates only the level at the saved selected index, and records that index and the level count
 * in StaticHelper. "LevelsInitialized" fires after the loop, so only the active level's
 * LevelController receives it. With a saved index outside the array, no level is activated and
 * currentLevel is left unchanged.
 */
using UnityEngine;

namespace ParkingGame
{
    public class LevelsController : MonoBehaviour
    {
        public GameObject[] levels;
        int i;

        void Start()
        {
            StaticHelper.instance.totalLevels = levels.Length;
            for (i = 0; i < levels.Length; i++)
            {
                if(i == SaveSystem.GetSelectedLevel())
                {

                    levels[i].SetActive(true);
                    StaticHelper.instance.currentLevel = i;
                }else
                {
                    // Exceptions while deactivating, such as from an unassigned array entry, are
                    // caught and ignored.
                    try
                    {
                        levels[i].SetActive(false);
                    }catch
                    {

                    }
                }
            }
            EventManager.Trigger("LevelsInitialized");
        }
    }
}
