/*
 * Seeds lock flags at start. For each world and each level from 2 to levels, it writes keys such
 * as level1.2 to level1.18 as 0 only when missing, so saved unlocks are kept.
 */
using UnityEngine;

public class LockLevel : MonoBehaviour {
    public static int worlds = 1;
    public static int levels = 18;
    private int worldIndex;
    private int levelIndex;

    
    void Start()
    {
        LockLevels();
    }

    void LockLevels()
    {
        for (int i = 0; i < worlds; i++)
        {
            for (int j = 1; j < levels; j++)
            {
                worldIndex = i+1;
                levelIndex = j+1;
                if (!PlayerPrefs.HasKey("level" + worldIndex.ToString() + "." + levelIndex.ToString()))
                {
                    PlayerPrefs.SetInt("level" + worldIndex.ToString() + "." + levelIndex.ToString(), 0);
                }
            }
        }
    }

}
