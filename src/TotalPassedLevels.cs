/*
 * Shows how many of one vehicle's five levels are completed, the vehicle being the first number in
 * this object's name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class TotalPassedLevels : MonoBehaviour
{
    private int vehicle;
    private int i;
    private int end;
    private int passedLevels;
    private int index;
    private Text text;

    public void Start()
    {
        string currentElementNumber = Regex.Match(name, @"\d+").Value;

        try
        {
            // A name such as "Vehicle3" gives 3; with no digits the parse fails and index stays 0.
            int.TryParse(currentElementNumber, out index);
        }

        catch
        { }

        text = GetComponent<Text>();
        GetUnlockedLevels(index);
    }

    public void GetUnlockedLevels(int vehicle = 0)
    {
        passedLevels = 0;
        
        // Vehicle 1 checks levels 9 down to 5.
        end = (vehicle + 1) * 5;
        i = end - 1;


        while (i >= end - 5)
        {
            if (SaveSystem.GetLevelCompleted(i))
            {
                passedLevels += 1;
            }

            --i;
        }

        text.text = string.Empty + passedLevels;
    }
}
