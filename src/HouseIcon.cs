/*
 * Fetches an icon image, caches it in a static sprite shared by every instance, and shows it on
 * the first child's Image; the button then opens a URL built from the app identifier and
 * indexNumber. A failed download deactivates the whole button object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HouseIcon : MonoBehaviour
{
    public int indexNumber;

    private string gameName;
    private GameObject icon;

    private static bool isReady = false;
    private static Sprite sprite;

    void Start()
    {
        gameName = Application.identifier;
        string[] splits = gameName.Split('.');
        // Keeps the third dot-separated segment of the identifier, so it needs at least three
        // segments: "a.b.c" yields "c".
        gameName = splits[2];

        icon = gameObject.transform.GetChild(0).gameObject;
        icon.SetActive(false);

        // Once one download has succeeded, later instances reuse the cached sprite without
        // fetching again.
        if (!isReady)
        {
            WWW www = new WWW("http://sylevo.example/ios/house_icon/" + gameName + "_" + indexNumber + "-android.png");
            StartCoroutine(WaitForRequest(www));
        }

        else
        {
            ShowIcon();
        }
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            isReady = true;
            // Pivot at the bottom centre, one pixel per unit.
            sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0f), 1f);
            ShowIcon();
        }
        else
        {
            gameObject.SetActive(false);
        }
        www.Dispose();
    }

    public void ShowIcon()
    {
        icon.GetComponent<Image>().sprite = sprite;
        icon.SetActive(true);
        GetComponent<Button>().onClick.AddListener(() => { Click(); });
    }

    public void Click()
    {
        Application.OpenURL("http://sylevo.example/ios/click.php?id=" + Application.identifier + "&action=houseicon-android&index=" + indexNumber);
    }
}
