/*
 * Loading screen: on first launch it sets the "Demo" pref to "yes", then loads scene 3 in the
 * background while that pref is "yes" or scene 1 otherwise, and fills the bar with load progress.
 * Escape quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour
{

    AsyncOperation asyOp;
    public Image slider;
    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("Demo"))
        {
            PlayerPrefs.SetString("Demo", "yes");
        }

        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            asyOp = Application.LoadLevelAsync(1);
        }
        else
        {
            asyOp = Application.LoadLevelAsync(3);
        }
    }

    void LateUpdate()
    {
        slider.fillAmount = asyOp.progress;

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
