/*
 * Toggles the pause panel each time Escape, which the Android back button sends, is pressed while
 * running on Android; isEnable tracks whether the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject pausePanel;
    private bool isEnable;

    private float time;

    void Start()
    {
        isEnable = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The panel is looked up by name every frame until a reference is held.
        if (pausePanel == null) { pausePanel = GameObject.Find("Pause"); }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!isEnable)
                {
                    pausePanel.SetActive(true);
                    isEnable = true;
                }
                else
                {
                    pausePanel.SetActive(false);
                    isEnable = false;
                }
            }
        }
    }
}
