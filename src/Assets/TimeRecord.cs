/*
 * Counts elapsed play time in whole seconds and minutes on fixed steps; only the first instance
 * survives and persists across scene loads, so the clock keeps running when GameManager reloads
 * the scene.
 */
using UnityEngine;

public class TimeRecord : MonoBehaviour
{
    
    private float time;
    public float second;
    public float minute;

    private static TimeRecord _instance;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        second = 0;
        minute = 0;
        DontDestroyOnLoad(gameObject);
    }



    void FixedUpdate()
    {
        time += Time.fixedDeltaTime;

        if (time >= 1)
        {
            second++;
            time = 0;
            if (second == 60)
            {
                minute++;
                second = 0;
            }
        }
    }
}
