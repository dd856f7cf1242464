using UnityEngine;
using UnityEngine.UI;

public class ShowBestScores : MonoBehaviour
{
    private Text bestScoresDisplay;
    // Start is called before the first frame update
    void Start()
    {
        bestScoresDisplay = GetComponent<Text>();
        // Shows the best score as loaded at scene start. A new best saved during play is not
        // shown.
        bestScoresDisplay.text = "your best scores is : " + FindObjectOfType<GameManager>().bestScoresLoaded.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
