/*
 * Serializable record of the best score, written and read as JSON by GameManager.
 */
using UnityEngine;

[System.Serializable]
public class Save
{
    public int bestScores;
}
