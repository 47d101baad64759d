/*
 * Restores a chapter's level select screen from saved progress when the scene starts. Start picks
 * one of two chapter routines by myChapter. Each routine walks that chapter's level range, checks
 * PlayerPrefs for completion keys, hides one lock per key found, scrolls levelSelectPanel to a
 * hard-coded x for the furthest unlocked level and raises canLoadLevel. selectLevel then reads
 * canLoadLevel to decide whether a button press may load a scene.
 */
using UnityEngine;

public class LevelSelectMenu : MonoBehaviour
{
    /// <summary>
    /// Highest level number selectLevel will load; stays 0 until Start runs a chapter routine, and
    /// stays 0 if myChapter is neither 1 nor 2.
    /// </summary>
    private int canLoadLevel;
    public RectTransform levelSelectPanel;
    /// <summary>
    /// Lock overlays in level order; locks are hidden from index 0 upward, one per saved key found,
    /// so the array needs as many entries as keys can be found.
    /// </summary>
    public GameObject[] locks;
    public int myChapter;

    /// <summary>
    /// Level 1 is always loadable, and each saved key "levelN" adds one more.
    /// </summary>
    private void checkPlayerProgressChapter1()
    {
        Vector3 localPosition = this.levelSelectPanel.transform.localPosition;
        int index = 0;
        canLoadLevel = 1;
        int level = 1;
        while (level <= 18)
        {
            // The locks index and canLoadLevel count keys found rather than level numbers, so a
            // gap in saved keys makes later keys unlock the next lock in order, not the lock for
            // that level.
            if (PlayerPrefs.HasKey("level" + level))
            {
                canLoadLevel++;
                this.locks[index].SetActive(false);
                index++;
                // Levels are visited in ascending order, so the last match wins and the panel ends
                // at the x for the highest saved level. Example: keys level1 to level3 give
                // canLoadLevel 4, locks 0 to 2 hidden and x 1555.818.
                switch (level)
                {
                    case 1:
                        localPosition.x = 2165.743f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 2:
                        localPosition.x = 1862.36f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 3:
                        localPosition.x = 1555.818f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 4:
                        localPosition.x = 1258.138f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 5:
                        localPosition.x = 963.5608f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 6:
                        localPosition.x = 659.6774f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 7:
                        localPosition.x = 361.3545f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 8:
                        localPosition.x = 63.99921f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 9:
                        localPosition.x = -240.9938f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 10:
                        localPosition.x = -547.3761f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 11:
                        localPosition.x = -838.8557f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 12:
                        localPosition.x = -1137.261f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 13:
                        localPosition.x = -1431.942f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 14:
                        localPosition.x = -1731.989f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 15:
                        localPosition.x = -2031.441f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 16:
                        localPosition.x = -2337.2f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 17:
                        localPosition.x = -2642.581f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 18:
                        localPosition.x = -2642.581f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;
                }
            }
            level++;
        }
    }

    /// <summary>
    /// Same scheme shifted by one: level N of this chapter unlocks when key "level(N-1)" exists, so
    /// finishing level 18 opens level 19.
    /// </summary>
    private void checkPlayerProgressChapter2()
    {
        Vector3 localPosition = this.levelSelectPanel.transform.localPosition;
        int index = 0;
        // Starts at 18 so the first key found makes 19 loadable. Example: keys level18 and level19
        // let levels 19 and 20 pass, giving canLoadLevel 20 and x 1102.98.
        canLoadLevel = 18;
        int level = 19;
        while (level <= 29)
        {
            // The key is for the previous level, while the switch below uses the current level
            // number.
            if (PlayerPrefs.HasKey("level" + (level - 1)))
            {
                canLoadLevel++;
                this.locks[index].SetActive(false);
                index++;
                switch (level)
                {
                    case 19:
                        localPosition.x = 1379.146f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 20:
                        localPosition.x = 1102.98f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 21:
                        localPosition.x = 783.2119f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 22:
                        localPosition.x = 479.6494f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 23:
                        localPosition.x = 179.237f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 24:
                        localPosition.x = -122.4254f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 25:
                        localPosition.x = -440.7989f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 26:
                        localPosition.x = -733.9576f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 27:
                        localPosition.x = -1043.103f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 28:
                        localPosition.x = -1339.368f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;

                    case 29:
                        localPosition.x = -1608.613f;
                        this.levelSelectPanel.transform.localPosition = localPosition;
                        break;
                }
            }
            level++;
        }
    }

    /// <summary>
    /// The two checks are independent, so only a myChapter of 1 or 2 restores any progress.
    /// </summary>
    private void Start()
    {
        if (this.myChapter == 1)
        {
            this.checkPlayerProgressChapter1();
        }
        if (this.myChapter == 2)
        {
            this.checkPlayerProgressChapter2();
        }
    }

    /// <summary>
    /// Loads the scene named "level" plus levelNo only when levelNo is at most canLoadLevel; a
    /// locked level is ignored silently.
    /// </summary>
    public void selectLevel(int levelNo)
    {
        Debug.Log(levelNo);
        string levelName = "level";
        if (levelNo <= canLoadLevel)
        {
            levelName = levelName + levelNo;
            Debug.Log(levelName);
            // The scene named here must exist in the build settings under exactly this name.
            Application.LoadLevel(levelName);
        }
    }

    private void Update()
    {
    }
}
