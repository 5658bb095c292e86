/*
 * When enabled, turns the awarded stars into points for this level, saves them and decides how
 * many to add to the total and display. The amount is also stored as pointsToDouble for the
 * double-cash offer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame
{
    public class UI_LevelPoints : MonoBehaviour
    {
        private void OnEnable()
        {
            Refresh();
        }

        private void Refresh()
        {
            // Узнаем количество очков, которые нужно получить
            if (StaticHelper.instance.starsAwarded == (int)MaxStars.THREE)
            {
                // With levelPoints 100, three stars give 100, two give 50 and any other count
                // gives 25. Integer division rounds down, so 30 points with one star gives 7.
                StaticHelper.instance.pointsWon = StaticHelper.instance.levelPoints;
            }
            else if (StaticHelper.instance.starsAwarded == (int)MaxStars.TWO)
            {
                StaticHelper.instance.pointsWon = StaticHelper.instance.levelPoints / 2;
            }
            else
            {
                StaticHelper.instance.pointsWon = StaticHelper.instance.levelPoints / 2 / 2;
            }

            // Runs before SetLevelPointsWon, so the button decision compares against the previous
            // best.
            UI_DoubleCash.instance.Refresh();

            // Полученные очки переносим на показатель
            int pointDifference = StaticHelper.instance.pointsWon - SaveSystem.GetLevelPointsWon(StaticHelper.instance.currentLevel);
            // The stored value is overwritten with this run's points, even when they are lower
            // than before.
            SaveSystem.SetLevelPointsWon(StaticHelper.instance.currentLevel, StaticHelper.instance.pointsWon);

            // After a weaker run, such as 25 after 50, the -25 is replaced by 25, so the full
            // amount is added and shown; an equal result gives 0.
            if(pointDifference < 0)
            {
                pointDifference = StaticHelper.instance.pointsWon;
            }

            StaticHelper.instance.pointsToDouble = pointDifference;

            // Проверяем, является ли он пройденным?
            if (SaveSystem.GetLevelPointsWon(StaticHelper.instance.currentLevel) == StaticHelper.instance.levelPoints)
            {
                SaveSystem.SetLevelCompleted(StaticHelper.instance.currentLevel);
            }

            SaveSystem.AddPoints(pointDifference, true);
            GetComponent<Text>().text = "" + pointDifference;
        }
    } // Завершение класса
}
