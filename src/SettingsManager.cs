using UnityEngine;
using UnityEngine.UI; // importing Unity User Interface library 

/// <summary>
/// This script is responsible to setting the saved settings into system and also from settings panel.
/// </summary>
/// <see cref="SaveManager.cs"/> for changing saving the settings
public class SettingsManager : MonoBehaviour
{

    [Header("GUI")]
    public Image volumeSlider; // fill image of UI slider
    public Image sensitivitySlider; // fill image of UI slider

    /// <summary>
    /// Always kept between 0 and 1 after every change, so it can be written straight into
    /// Image.fillAmount.
    /// </summary>
    private float volume;
    private float sensitivity;

    private ErrorManager errorManager = new ErrorManager();


    private void Start()
    {
        InitSettings(); // initialisinig settings from saved datasets
    }

    /// <summary>
    /// This method is responsible fo updateing the  settings by SettingsManager in Scene.
    /// </summary>
    private void InitSettings()
    {
        volume = SaveManager.Instance.state.volume; // assigning saved volume to current volume
        // Sensitivity comes from the same save state, so both bars show the stored values as soon
        // as the scene starts.
        sensitivity = SaveManager.Instance.state.weaponSensitivity; // ""

        UpdateUI(volumeSlider, volume); // updating volume image
        UpdateUI(sensitivitySlider, sensitivity); // updating sensitivity image
    }

    /// <summary>
    /// Clamp01 keeps repeated presses from pushing the volume past 0 or 1; 0.9 + 0.1 + 0.1 stays at
    /// 1.
    /// </summary>
    private void SetVolume(float newValue)
    {
        volume = Mathf.Clamp01(newValue);
    }
    private void SetSensitivity(float newValue)
    {
        sensitivity= Mathf.Clamp01(newValue);
    }
    /// <summary>
    /// This method is responsible for updating the UI(fill bar).
    /// </summary>
    /// <param name="fillbar">image to be updated</param>
    /// <param name="value">value of the image(fill)</param>
    private void UpdateUI(Image fillbar, float value)
    {
        // A missing slider reference only logs an error, and the value is still saved by the
        // callers.
        if(fillbar == null)
        {
            errorManager.ShowErrorMessage("Settings FillBar image not found in inspector!");
            return;
        }
        fillbar.fillAmount = value; // assigning value to fill bar ranging between 0.0 and 1.0.
    }
    public void IncreaseVolume()
    {
        // One press changes the value by a tenth of the bar; from 0 it takes ten presses to reach
        // full.
        volume += 0.1f;
        SetVolume(volume);
        UpdateUI(volumeSlider, volume);
        SaveManager.Instance.state.volume = volume;
        SaveManager.Instance.Save(); // writing the value into system
    }
    public void DecreaseVolume()
    {
        volume -= 0.1f;
        SetVolume(volume);
        UpdateUI(volumeSlider, volume);
        SaveManager.Instance.state.volume = volume;
        SaveManager.Instance.Save();
    }
    public void IncreaseSensitivity()
    {
        sensitivity += 0.1f;
        SetSensitivity(sensitivity);
        UpdateUI(sensitivitySlider, sensitivity);
        SaveManager.Instance.state.weaponSensitivity = sensitivity;
        SaveManager.Instance.Save();
    }
    public void DecreaseSensitivity()
    {
        sensitivity -= 0.1f;
        // Decreasing stops at 0.2, so sensitivity can never be lowered to zero, while increasing
        // can still reach 1.
        sensitivity = Mathf.Clamp(sensitivity, 0.2f, 1f);
        SetSensitivity(sensitivity);
        UpdateUI(sensitivitySlider, sensitivity);
        SaveManager.Instance.state.weaponSensitivity = sensitivity;
        SaveManager.Instance.Save();
    }
}
