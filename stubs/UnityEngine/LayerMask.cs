// Stand-in for the Unity engine (not the real engine): layer names and numbers.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers; a project's own layers follow from 8 in the order first asked for.
        static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public static int NameToLayer(string layerName)
        {
            int layer = s_Names.IndexOf(layerName);
            if (layer < 0 && !string.IsNullOrEmpty(layerName) && s_Names.Count < 32)
            {
                s_Names.Add(layerName);
                layer = s_Names.Count - 1;
            }
            return layer;
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < s_Names.Count ? s_Names[layer] : "";
        }
    }
}
