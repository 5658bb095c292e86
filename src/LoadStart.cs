/*
 * Waits half a second of scaled game time after the scene starts, then loads the Garage scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadStart : MonoBehaviour
{

    void Start()
    {
        StartCoroutine(LoadGarage());
    }

    IEnumerator LoadGarage()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Garage");
    }
}
