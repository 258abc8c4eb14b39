using UnityEngine;

/// <summary>
/// Keeps the player's SaveState in PlayerPrefs: loaded again when a SaveManager wakes, stored by Save().
/// </summary>
public class SaveManager : Singleton<SaveManager>
{
    const string SAVE_KEY = "save";

    public SaveState state;

    private void Awake()
    {
        state = PlayerPrefs.HasKey(SAVE_KEY) ? JsonUtility.FromJson<SaveState>(PlayerPrefs.GetString(SAVE_KEY)) : new SaveState();
    }

    public void Save()
    {
        PlayerPrefs.SetString(SAVE_KEY, JsonUtility.ToJson(state));
    }

    public bool IsPrimaryWeaponOwned(int index)
    {
        return (state.primaryWeaponsOwned & (1 << index)) != 0;
    }

    public void UnlockPrimaryWeapon(int index)
    {
        state.primaryWeaponsOwned |= 1 << index;
    }

    public bool CanPurchase(int cost)
    {
        return state.cash >= cost;
    }
}
