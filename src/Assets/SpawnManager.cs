/*
 * Keeps a moving window of wall pairs: three new pairs are spawned once the newest wall falls far
 * enough behind frontCheck, and the oldest pair is destroyed once it passes left of firstCheck.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public Transform frontCheck;
    public Transform firstCheck;
    private GameObject theFrontWall;
    private GameObject thefirstWall;
    private WallSpawner ws;

    void Start()
    {
        ws = FindObjectOfType<WallSpawner>();
        theFrontWall = ws.aboveWallList[ws.aboveWallList.Count - 1];
        thefirstWall = ws.aboveWallList[0];
    }

    void Update()
    {
        // When the newest wall trails frontCheck by more than the last spacing, the next pair's
        // position already lies left of frontCheck.
        if ((theFrontWall.transform.position.x < frontCheck.position.x)&&((frontCheck.position.x - theFrontWall.transform.position.x) > ws.safetySpaceX))
        {
            for (int i = 0; i < 3; i++)
            {
                ws.SpawnWall();
            }
            theFrontWall = ws.aboveWallList[ws.aboveWallList.Count - 1];
        }

        if(thefirstWall.transform.position.x < firstCheck.position.x)
        {
            GameObject removeWallAbove = ws.aboveWallList[0];
            GameObject removeWallBottom = ws.bottomWallList[0];
            ws.aboveWallList.RemoveAt(0);
            ws.bottomWallList.RemoveAt(0);
            // Removing index 0 shifts every wall down one, so GameManager's index is lowered to
            // stay on the same wall.
            FindObjectOfType<GameManager>().checkIndex--;
            Destroy(removeWallAbove);
            Destroy(removeWallBottom);
            thefirstWall = ws.aboveWallList[0];
        }
    }
}
