/*
 * Holds an ordered list of materials and offers views of it that skip null entries: the first
 * material present, an array of the present ones, display names, and lookup by partial name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRARILOR.Skinn
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "Material Set", menuName = "Skinn/Painting/Material Set ", order = 1)]
    public class MaterialSet : ScriptableObject
    {
        public List<Material> materials = new List<Material>();

        public string prefix = "Skinn";
        public Material GetFirstMaterial()
        {
            for (int i = 0; i < materials.Count; i++)
            {
                if (materials[i] != null) return materials[i];
            }

            return null;
        }

        public Material[] Materials()
        {
            List<Material> found = new List<Material>();
            for (int i = 0; i < materials.Count; i++)
            {
                if (materials[i] != null)
                {
                    found.Add(materials[i]);
                }
            }

            return found.ToArray();
        }
        /// <summary>
        /// Index 0 is always "None", so display index k above 0 is the k-th non-null material, the
        /// same one as Materials()[k-1]. Example: prefix "Skinn" and material " Skinn Metal" give
        /// "Metal" after Replace and Trim. An empty list still returns the one-entry array.
        /// </summary>
        public string[] Names()
        {
            List<string> found = new List<string>() { "None" };
            for (int i = 0; i < materials.Count; i++)
            {
                if (materials[i] != null)
                {
                    string name = materials[i].name ?? "No Name";
                    if (!string.IsNullOrEmpty(prefix)) name = name.Replace(prefix, string.Empty);
                    name = name.Trim();
                    found.Add(name);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Matches by substring, so the first non-null material whose name contains the string
        /// wins; "Metal" would also match "SkinnMetalDark", and an empty string matches the first
        /// non-null material.
        /// </summary>
        public Material GetMaterial(string name)
        {
            for (int i = 0; i < materials.Count; i++)
            {
                if (materials[i] != null)
                {
                    string n = materials[i].name ?? "no name";
                    if(n.Contains(name)) return materials[i];
                }
            }

            return null;
        }
    }
}
