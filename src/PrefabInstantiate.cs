/*
 * Spawns a prefab at start, appends its LightmapSave component to Loaders and hands the whole list
 * to LightmapLoad.LoadLightmap.
 */
using System.Collections.Generic;
using orisox.com;
using UnityEngine;

public class PrefabInstantiate : MonoBehaviour
{
    public GameObject GoToInstantiate;
    public List<LightmapSave> Loaders;

    // Start is called before the first frame update
    void Start()
    {
        GameObject spawned = Instantiate(GoToInstantiate);
        // GetComponent returns null if the prefab lacks the component, so a null entry can be
        // added.
        Loaders.Add(spawned.GetComponent<LightmapSave>());
        LightmapLoad.LoadLightmap(Loaders);
    }

    void zUpdate()
    {
    }
}
