/*
 * Shows the zero-based currentLevel plus one, so index 0 gives "LEVEL 1 PASSED".
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelPassed : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Text>().text = "LEVEL " + ((StaticHelper.instance.currentLevel) + 1).ToString() + " PASSED";
	}
}
