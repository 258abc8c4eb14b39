using UnityEngine;

public abstract class GenericSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null, so a destroyed
            // instance is searched for or recreated here.
            if (_instance == null)
            {
                // Try to find an existing instance before auto-creating a new one.
                _instance = FindObjectOfType<T>();

                if (_instance == null)
                {
                    // The type name doubles as the container's GameObject name, so a later lookup
                    // by name reuses that object instead of adding another.
                    var gObject = typeof(T).ToString();
                    var container = GameObject.Find(gObject);
                    if (container == null)
                    {
                        container = new GameObject();
                        container.name = gObject;
                    }

                    _instance = container.AddComponent<T>();
                }
            }

            return _instance;
        }
    }

    public virtual void OnApplicationQuit()
    {
        
        // Cleared on quit so the getter stops handing out a reference to an object that is being
        // torn down.
        _instance = null;
    }

    /// <summary>
    /// Sets the parent GameObject of the singleton in cases where you want it to sit within a group in the hierarchy or just stay untouched.
    /// If no gameobject is found with the specified name, one will be created.
    /// </summary>
    /// <param name="parentGOName">The GameObject.name for the parent GO</param>
    protected void SetParent(string parentGOName)
    {
        // A null name leaves the current parent unchanged.
        if (null != parentGOName)
        {
            GameObject parent = GameObject.Find(parentGOName);
            if (parent == null)
            { //if cant find the parent, create it
                parent = new GameObject();
                parent.name = parentGOName;
            }
            transform.parent = parent.transform;

            Debug.Log("Parent is " + parentGOName);
        }

    }
}
