// Stand-in for the Blend Modes plug-in's material store (BlendModes.BlendMaterials): one plain material per object type, render mode and blend mode, made on first use and cached.
using System.Collections.Generic;
using UnityEngine;

namespace BlendModes
{
    public static class BlendMaterials
    {
        static readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();

        /// <summary>
        /// The same material for the same three values, named e.g. "BlendModes/UIDefault/Grab/Multiply".
        /// A cached material that was destroyed is made again.
        /// </summary>
        public static Material GetMaterial(ObjectType objectType, RenderMode renderMode, BlendMode blendMode)
        {
            string key = "BlendModes/" + objectType + "/" + renderMode + "/" + blendMode;
            Material material;
            if (!materials.TryGetValue(key, out material) || material == null)
            {
                material = new Material();
                material.name = key;
                materials[key] = material;
            }
            return material;
        }
    }
}
