/*
 * Serializable task entry for a level: its type, count and completion flag.
 */
using UnityEngine;

[System.Serializable]
public class LevelTask
{
    public bool isFinished;
    public TaskType type;
    public int exeCount;
}
