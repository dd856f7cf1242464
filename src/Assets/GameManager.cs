/*
 * Runs one round: the first tap starts falling and camera scrolling, each wall the player passes
 * adds a point, wall spacing tightens at scores 3 and 5, and the player's death plays a sound,
 * saves a new best score and reloads scene 0 after a fade. The best score is kept as JSON in
 * gamesave.save under persistentDataPath.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;

public class GameManager : MonoBehaviour
{
    private PlayerController playerController;
    private bool isStarted;
    public GameObject player;
    private WallSpawner ws;
    public Animator sceneTransition;

    public int scores;
    public int checkIndex;
    public int bestScoresLoaded;
    public Text scoresText;

    private AudioSource playerDeath;
    private bool isEnd;

    void Start()
    {
        playerController = FindObjectOfType<PlayerController>();
        ws = FindObjectOfType<WallSpawner>();
        playerDeath = GetComponent<AudioSource>();
        checkIndex = 0;
        isEnd = false;

        // With no save file yet, this writes one holding the current score, which is 0 at this
        // point.
        if (!File.Exists(Application.persistentDataPath + "/gamesave.save"))
        {
            SaveScores();
            bestScoresLoaded = 0;
        }
        else
        {
            bestScoresLoaded = LoadScores();
        }

    }

    // Update is called once per frame 
    void Update()
    {
        //WaitForGameStart
        if (!isStarted && Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
        {
            // The first single-finger tap turns on falling and starts the camera moving right at
            // one unit per second.
            playerController.accFallSpeed = -10f;
            FindObjectOfType<CameraMove>().moveSpeed = Vector2.right;
            isStarted = true;
        }

        //GameOver
        if (!isEnd && playerController == null)
        {
            // A destroyed PlayerController compares equal to null in Unity, which is how the wall
            // hit is noticed; isEnd keeps this block to a single run.
            isEnd = true;
            FindObjectOfType<CameraMove>().moveSpeed = Vector2.zero;
            playerDeath.Play();
            if (scores > bestScoresLoaded) { SaveScores(); }
            StartCoroutine(FadeOut());
            StartCoroutine(ReStart());
            
        }

        //scoreUpdate
        if (player != null && player.transform.position.x > ws.aboveWallList[checkIndex].transform.position.x)
        {
            // checkIndex then points at the next wall to pass, so each wall scores once.
            scores++;
            scoresText.text = scores.ToString();
            checkIndex++;
            // Only walls spawned after these scores use the narrower ranges; at 5, pairs sit 4 to
            // 6 units apart with a gap of 2.0 to 2.4.
            if (scores == 3)
            {
                ws.safetyXmin = 6;
                ws.safetyXmax = 8;
                ws.safetyYmin = 1.2f;
                ws.safetyYmax = 1.4f;
            }
            else if (scores == 5)
            {
                ws.safetyXmin = 4;
                ws.safetyXmax = 6;
                ws.safetyYmin = 1.0f;
                ws.safetyYmax = 1.2f;
            }
        }
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(0.8f);
        sceneTransition.SetTrigger("fadeout");
    }

    IEnumerator ReStart()
    {
        yield return new WaitForSeconds(1.8f);
        SceneManager.LoadScene(0);
    }

    private Save CreateScoresToSave()
    {
        return new Save()
        {
            bestScores = scores
        };
    }

    public void SaveScores()
    {
        Save save = CreateScoresToSave();
        File.WriteAllText(Application.persistentDataPath + "/gamesave.save", JsonUtility.ToJson(save));
        Debug.Log("saved");
    }

    public int LoadScores()
    {
        if (File.Exists(Application.persistentDataPath + "/gamesave.save"))
        {
            Save save;
            try
            {
                save = JsonUtility.FromJson<Save>(File.ReadAllText(Application.persistentDataPath + "/gamesave.save"));
            }
            catch (System.ArgumentException)
            {
                // Text that JsonUtility cannot parse counts as no best score.
                return 0;
            }
            Debug.Log("loaded");

            return save != null ? save.bestScores : 0;
        }
        return 0;
    }
}
