// Stand-in for orisox.com's lightmap loader: a small replacement written from PrefabInstantiate's calls.
using System.Collections.Generic;
using UnityEngine;

namespace orisox.com
{
    /// <summary>Carried by a prefab: its baked lightmaps and, for each renderer, the lightmap it uses and its scale-offset.</summary>
    public class LightmapSave : MonoBehaviour
    {
        public Texture2D[] Lightmaps = new Texture2D[0];
        public Renderer[] Renderers = new Renderer[0];
        public int[] LightmapIndexes = new int[0];
        public Vector4[] ScaleOffsets = new Vector4[0];
    }

    public static class LightmapLoad
    {
        /// <summary>Adds each save's lightmaps after those already loaded and points its renderers at their new index.</summary>
        public static void LoadLightmap(List<LightmapSave> saves)
        {
            var lightmaps = new List<LightmapData>(LightmapSettings.lightmaps);
            foreach (var save in saves)
            {
                int first = lightmaps.Count;
                foreach (var texture in save.Lightmaps)
                    lightmaps.Add(new LightmapData { lightmapColor = texture });
                for (int i = 0; i < save.Renderers.Length; i++)
                {
                    save.Renderers[i].lightmapIndex = first + save.LightmapIndexes[i];
                    save.Renderers[i].lightmapScaleOffset = save.ScaleOffsets[i];
                }
            }
            LightmapSettings.lightmaps = lightmaps.ToArray();
        }
    }
}
