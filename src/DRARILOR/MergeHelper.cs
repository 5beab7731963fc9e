/*
 * Stores bone-ID pairs, a mapping asset and a fallback ID string on an object that must also carry
 * a SkinnedMeshRenderer.
 */
using UnityEngine;

namespace DRARILOR
{
    [RequireComponent(typeof(SkinnedMeshRenderer))]
    public class MergeHelper : MonoBehaviour
    {
        public DRARILOR.Skinn.AvatarMapping.AvatarMap[] avatarMap;
        public DRARILOR.Skinn.AvatarMapping avatarMapping;
        public string fallbackMappingID = "Adjust";
    }
}
