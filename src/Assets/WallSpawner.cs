/*
 * Places wall pairs left to right, each pair sharing an x and split by a vertical gap at a random
 * height; aboveWallList and bottomWallList stay index-aligned. Start places three pairs and
 * SpawnManager calls SpawnWall for more.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallSpawner : MonoBehaviour
{
    public GameObject wall;
    public float startSpawnPositionX;
    public float safetySpaceX;
    public float safetySpaceY;
    public float safetyXmin;
    public float safetyXmax;
    public float safetyYmin;
    public float safetyYmax;

    private float spawnPositionX;
    private float spawnPositionY;

    private float halfWallHight;

    public List<GameObject> aboveWallList;
    public List<GameObject> bottomWallList;
    // Start is called before the first frame update
    void Start()
    {
        aboveWallList = new List<GameObject>();
        bottomWallList = new List<GameObject>();
        spawnPositionX = startSpawnPositionX;

        halfWallHight = wall.GetComponent<Renderer>().bounds.size.y * 0.5f;
        SpawnWall();
        SpawnWall();
        SpawnWall();
    }

    public void SpawnWall()
    {
            // Integer Range excludes its upper bound, so the gap centre is -3 to 2.
            int spawnPositionRandom = Random.Range(-3, 3);
            safetySpaceX = Random.Range(safetyXmin, safetyXmax);
            safetySpaceY = Random.Range(safetyYmin, safetyYmax);
            // Offsetting by half the wall height puts the upper wall's lower edge at centre plus
            // safetySpaceY; with centre 1, safetySpaceY 1.3 and half-height 2, it sits at 4.3 and
            // the lower wall at -2.3.
            spawnPositionY = spawnPositionRandom + safetySpaceY + halfWallHight;
            GameObject aboveWall = Instantiate(wall, new Vector2(spawnPositionX, spawnPositionY), Quaternion.identity);

            aboveWallList.Add(aboveWall);

            spawnPositionY = spawnPositionRandom - safetySpaceY - halfWallHight;

            GameObject bottomWall = Instantiate(wall, new Vector2(spawnPositionX, spawnPositionY), Quaternion.identity);
            bottomWallList.Add(bottomWall);
            spawnPositionX += safetySpaceX;
    }
}
