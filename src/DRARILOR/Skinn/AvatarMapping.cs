/*
 * Defines an asset, created from the Skinn editor menu, that stores pairs linking an original bone
 * ID string to a new one; the pair array starts empty, not null.
 */
using UnityEngine;

namespace DRARILOR.Skinn
{
    [CreateAssetMenu(fileName = "AvatarMapping", menuName = "Skinn/AvatarMapping", order = 1)]
    public class AvatarMapping : ScriptableObject
    {
        [System.Serializable]
        public class AvatarMap
        {
            public string orignalBoneID = string.Empty ;
            public string newBoneID = string.Empty ;
        }
        
        public AvatarMap[] avatarMap = new AvatarMap[0];
        
    }
}
