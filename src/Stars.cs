using UnityEngine;

/// <summary>
/// This class is mainly responsible for grabing all child/star objects and disabling and enabling them.<br></br>
/// Inheritance:
/// <br>1. MonoBehaviour </br>
/// </summary>
public class Stars : MonoBehaviour
{
    private GameObject[] stars; // array to hold all star object in UI scene.
    /// <summary>
    /// This method disable the star objects in scene.
    /// </summary>
    public void DisableStars()
    {
        // Throws if GrabChildObjects has not run first, because the array is still null.
        if(this.stars.Length == 0)
        {
            return;
        }
        for(int i = 0; i < this.stars.Length; i++)
        {
            this.stars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Assigning star objects at start to array "stars".
    /// </summary>
    public void GrabChildObjects()
    {
        // One slot per direct child of this transform, in hierarchy order, so the first child is
        // the first star lit.
        this.stars = new GameObject[this.transform.childCount];
        for (int i = 0; i < this.stars.Length; i++)
        {
            this.stars[i] = this.transform.GetChild(i).gameObject;
        }
    }

    /// <summary>
    /// This method enables the star objects.
    /// </summary>
    /// <param name="count">total number of star objects</param>
    public void ActivateStars(int count)
    {
        // Count comes from the saved stars value; a count above the number of children throws an
        // index error.
        for (int i = 0; i < count; i++)
        {
            this.stars[i].SetActive(true);
        }
    }

}
