using System;
using UnityEngine;

/// <summary>
/// Singleton type instance field and Instance creator
/// </summary>
/// <typeparam name="T">Type of singleton creation</typeparam>
public class Singleton<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// Type of instance to be created
    /// </summary>
    private static T _instance;

    /// <summary>
    /// Get and set TCompoentn field by returning _instance
    /// </summary>
    public static T Instance
    {
        // check wether _instance field is null or not
        get
        {
            // set _instance by calling FindObjectOftpe by T
            _instance = FindObjectOfType<T>();
            // Instance is found again by scene search on every read, and a new object is created
            // when none exists.
            if (_instance == null)
            {
                // set _instance to find type by going to Hierarchy and create a new gameObject with type suffix 
                // and add component script of type T
                _instance = new GameObject($"{typeof(T)}").AddComponent<T>();
            }
            // return create _instance
            return _instance;
        }
        // The stored value is overwritten by the next get, so setting it has no lasting effect.
        set
        {
            _instance = value;
        }
    }
}
