/*
 * Shows saved star ratings on the level map. Start first resizes the saved stars array to the
 * total mission count across all levels. It then has each Stars group collect its children and
 * hide them, and finally activates, for each mission, as many children as its saved rating.
 * CurrentMission turns a map and mission pair into the flat index into that array and saves it.
 */
using UnityEngine;


public class StarsInitializer : Singleton<StarsInitializer>
{
    public LevelList levelListObject; // Scriptable Object of level info.

    [Header("Stars Object")]
    public Stars[] starsObject; // array to hold all star objects.

    private ErrorManager errorManager=new ErrorManager(); // an object of error manager.

    private void Start()
    {
        // This runs before the loop so the saved array already matches the mission count when
        // EnableStars reads it.
        InitStars(); // initialising the start array.
                     // grabing all child star objects 
        for (int i = 0; i < starsObject.Length; i++)
        {
            // An empty slot is skipped here and reported by EnableStars.
            if (starsObject[i] == null) continue;
            this.starsObject[i].GrabChildObjects();
            this.starsObject[i].DisableStars();
        }
        EnableStars();
        
    }

    /// <summary>
    /// This method is responsible for initializing the star array total sise
    /// </summary>
    private void InitStars()
    {
        if(levelListObject == null)
        {
            errorManager.ShowErrorMessage("LevelListObject is missing in inspector!");
            return;
        }
        int totalStarsCount = 0;
        // Missions are counted over every level, giving one array slot per mission in level order.
        for (int i = 0; i < levelListObject.levels.Count; i++)
        {
            totalStarsCount += levelListObject.levels[i].missionList.missions.Count;
        }
        SaveManager.Instance.state.GenerateStarsArray(totalStarsCount);
        UpdateStarsArray(totalStarsCount);
    }
    /// <summary>
    /// This method updates the stars array based upon how many missions are there.
    /// </summary>
    /// <param name="starsArrayLength">stars array length</param>
    private void UpdateStarsArray(int starsArrayLength)
    {
        // With no saved entries there is nothing to carry over, so no resize happens.
        if (SaveManager.Instance.state.starsArray.Length == 0) // if record is absent
        {
            return;
        }
        if (SaveManager.Instance.state.starsArray.Length != starsArrayLength)
        {
            int[] temp=SaveManager.Instance.state.starsArray;
            int until = 0;
            // until ends up as the shorter of the two lengths. With 10 saved and 12 needed, 10 are
            // copied and two zero slots are added; with 12 saved and 10 needed, 10 are copied and
            // the last two are dropped.
            if (starsArrayLength > temp.Length)
            {
                until = temp.Length;
            }
            else if(starsArrayLength < temp.Length)
            {
                until = starsArrayLength;
            }
            SaveManager.Instance.state.starsArray = new int[starsArrayLength];
            for(int i=0;i<until;i++)
            {
                SaveManager.Instance.state.starsArray[i] = temp[i];
            }

            SaveManager.Instance.Save();
        }
    }

    /// <summary>
    /// This method enables the stars.
    /// </summary>
    private void EnableStars()
    {
        if (this.starsObject.Length == 0)
        {
            errorManager.ShowErrorMessage("Stars Objects are assigned in Inspector!");
            return;
        }
        int[] temp = SaveManager.Instance.state.starsArray;
        // The loop below indexes starsObject by every saved slot, so fewer Stars than saved
        // entries would run past its end; the method stops here instead.
        if (this.starsObject.Length < temp.Length)
        {
            errorManager.ShowErrorMessage("Stars Object length is less then starsArray, i.e make sure you starsObject array length is equal to your total mission in level/map Scriptable Object...." +
                $" i.e your starsArray Length in database is {temp.Length} but your starsObject array length in StarsInitializer.cs is {this.starsObject.Length}");
            errorManager.ShowErrorMessage("Go to StarInitializer GameObject and click on that settings/gear icon at the end of Starsinitalizer Component and Then click on GenerateArray");
            return;
        }
        if (this.starsObject.Length != 0)
        {
            for (int i = 0; i < this.starsObject.Length; i++)
            {
                if (starsObject[i] == null)
                {
                    errorManager.ShowErrorMessage("StarsObject are missing in Array at index " + i);
                    break;
                }
            }
        }
        for(int i = 0; i < temp.Length; i++)
        {
            // An empty slot leaves that mission's stars hidden while the rest are still shown.
            if (starsObject[i] == null) continue;
            this.starsObject[i].ActivateStars(temp[i]);
        }
        
        
    }


    [ContextMenu("Generate Array")]
    private void GenerateArray()
    {
        int totalStarsCount = 0;
        for (int i = 0; i < levelListObject.levels.Count; i++)
        {
            totalStarsCount += levelListObject.levels[i].missionList.missions.Count;
        }
        // This runs from the component's context menu. The new array replaces the old one, so
        // every slot is empty and must be reassigned.
        starsObject=new Stars[totalStarsCount];
    }

    /// <summary>
    /// This method exactly determines the current mission.
    /// </summary>
    /// <param name="currentMap">current map top level</param>
    /// <param name="currentMission">current level exactly</param>
    public void CurrentMission(int currentMap,int currentMission)
    {
        if (levelListObject == null)
        {
            errorManager.ShowErrorMessage("LevelListObject is missing in inspector!");
            return;
        }
        // The mission counts of earlier maps are added to give a flat index: with maps of 4 and 5
        // missions, map 2 and mission 1 give 4 + 5 + 1 = 10.
        if (currentMap > 0)
        {
            int currentStarsMission = 0;
            for (int i = 0; i < currentMap; i++)
            {
                currentStarsMission += levelListObject.levels[i].missionList.missions.Count;
            }
            SaveManager.Instance.state.currentStarsMission = currentStarsMission + currentMission;
        }
        else
        {
            SaveManager.Instance.state.currentStarsMission = currentMission;
        }
        SaveManager.Instance.Save();
    }
}
