using UnityEngine;

/// <summary>
/// Everything the game keeps between sessions; SaveManager stores it.
/// </summary>
[System.Serializable]
public class SaveState
{
    public float volume = 1f;
    public float weaponSensitivity = 0.5f;
    public int cash = 0;
    public int currentPrimaryWeapon = 0;
    public int primaryWeaponsOwned = 0; // one bit per weapon index in the weapon list
    public int[] starsArray = new int[0]; // stars of each mission, across all levels
    public int currentStarsMission = 0;

    /// <summary>
    /// Makes the stars array only when none is saved yet; StarsInitializer resizes an older one.
    /// </summary>
    public void GenerateStarsArray(int length)
    {
        if (starsArray.Length == 0)
        {
            starsArray = new int[length];
        }
    }
}
