/*
 * Component with an empty Start; it sets nothing on its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TimeRewind_Price : MonoBehaviour {

	void Start () {
	}
}
