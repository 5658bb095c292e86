using UnityEngine;

// Класс непосредственно управляет наградами
public class StarsController : MonoBehaviour
{
    // Массив всех звезд на сцене
    [SerializeField]
    private GameObject[] stars;

    // Стартовое значение количества звезд
    private int number;

    /// <summary>
    /// Hides every star, then shows the first starsAwarded of them. With 2 awarded, stars[0] and
    /// stars[1] appear.
    /// </summary>
    private void Start()
    {
        Hide();

        // получаем результирующее количество звезд
        number = StaticHelper.instance.starsAwarded;
        Show();
    }

    /// <summary>
    /// Скрывает звезды
    /// </summary>
    private void Hide()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Отображает полученные звезды
    /// </summary>
    private void Show()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            // A count above the array length shows all stars. Zero or less shows none.
            if (i < number)
            {
                stars[i].SetActive(true);
            }
        }
    }
}
