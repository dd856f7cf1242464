using UnityEngine;
using UnityEngine.UI;

public class TimeDisplay : MonoBehaviour
{
    private TimeRecord tr;
    public Text timeDisplay;

    // Start is called before the first frame update
    void Start()
    {
        tr = FindObjectOfType<TimeRecord>();
        timeDisplay = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Zero-padded minutes and seconds; 1 and 5 show as "01 : 05".
        timeDisplay.text = tr.minute.ToString("00") + " : " + tr.second.ToString("00");
    }
}
