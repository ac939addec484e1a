/*
 * Holds only the TaskType enum, which numbers the kinds of task explicitly from 0 to 9, so a
 * stored integer keeps its meaning even if the members are reordered.
 */
using UnityEngine;

public class TaskManagerDriver
{
    public enum TaskType {
        LoginDay = 0,
        GameTimes = 1,
        CollectBallCountAll = 2,
        CollectCubeCountAll = 3,
        CollectBallCountOnes = 4,
        CollectCubeCountOnes = 5,
        Score = 6,
        UpLvlFire = 7,
        UpLvlSpeed = 8,
        UpLvlCount = 9,
    }
        
}
