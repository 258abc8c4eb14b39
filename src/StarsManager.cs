using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This script is mainly responsible for managing the successfull mission.
/// </summary>
public class StarsManager : Singleton<StarsManager>
{
    // constant increment value for index for accessing 3stars & 2stars bullets. 
    const int STARS_INCREMENT_3_BULLETS = 5;
    /// <summary>
    /// Bullet limits are the added amount plus these offsets. With SetBullets(10), 3 stars allows
    /// up to 15 shots and 2 stars up to 18.
    /// </summary>
    const int STARS_INCREMENT_2_BULLETS = 8;

    // constant increment value for index for accessing 3stars & 2stars HEALTH
    const float HEALTH_3_STARS = 60f;
    /// <summary>
    /// Health thresholds that are compared with the value last passed to UpdateHealth.
    /// </summary>
    const float HEALTH_2_STARS = 30f;

    private int bulletsFor3Stars;
    private int bulletsFor2Stars;

    private float healthFor3Stars;
    private float healthFor2Stars;

    private float remainingHealth;
    private int usedBullets;

    private void Start()
    {
        // Sets default limits at start; a later SetBullets call replaces them.
        this.SetBullets(STARS_INCREMENT_3_BULLETS);
    }
    /// <summary>
    /// This method is responsible for setting rquired value to assign stars.
    /// </summary>
    /// <param name="bulletsToAdd">value to add while assigning bullets</param>
    public void SetBullets(int bulletsToAdd)
    {
        this.bulletsFor3Stars = bulletsToAdd + STARS_INCREMENT_3_BULLETS;
        this.bulletsFor2Stars = bulletsToAdd + STARS_INCREMENT_2_BULLETS;
    }
    /// <summary>
    /// This method updates the health.
    /// </summary>
    /// <param name="currentHealth">Players health</param>
    public void UpdateHealth(float currentHealth)
    {
        this.remainingHealth= currentHealth;
    }

    /// <summary>
    /// This method updates the usedbullets variable.
    /// </summary>
    /// <param name="bulletUsed">bullets used</param>
    public void UpdateBullets(int bulletUsed)
    {
        // Adds to the count and never resets, so shots keep adding up for the life of this
        // component.
        this.usedBullets += bulletUsed;
    }

    /// <summary>
    /// This method is responsible for assigning the  respective stars to the mission.
    /// </summary>
    /// <param name="currentStarsMission">current starArray index which knows which mission player has passed</param>
    public void StarsAchieved(int currentStarsMission)
    {
        // Three stars for few shots with health above 30, or for health of at least 60 with any
        // number of shots.
        if((usedBullets <= bulletsFor3Stars && remainingHealth >= HEALTH_3_STARS)
            || (usedBullets <= bulletsFor3Stars && remainingHealth > HEALTH_2_STARS)
            || (usedBullets > bulletsFor3Stars && remainingHealth >= HEALTH_3_STARS))
        {
            SaveManager.Instance.state.starsArray[currentStarsMission] = 3;
        }
        else if( (usedBullets <=bulletsFor2Stars && remainingHealth < HEALTH_3_STARS && remainingHealth >= HEALTH_2_STARS)
                 || (usedBullets > bulletsFor2Stars && remainingHealth >= HEALTH_2_STARS)
                 || ( usedBullets <= bulletsFor2Stars && remainingHealth < HEALTH_2_STARS) )
        {
            // With few enough shots, any health gives at least two stars; health of at least 30
            // also does with more shots.
            SaveManager.Instance.state.starsArray[currentStarsMission] = 2;
        }
        else
        {
            // One star only when shots go over the two-star limit and health is below 30.
            SaveManager.Instance.state.starsArray[currentStarsMission] = 1;
        }
        SaveManager.Instance.Save();
    }
}
