using UnityEngine;

/// <summary>
/// Structure to keep information about what footsteps 
/// to play when on certain surface types
/// </summary>
[System.Serializable]
public class bl_FootstepInfo
{
    public AudioClip[] StepsSound;
    /// <summary>
    /// Surface tag this entry matches; defaults to Unity's built-in "Untagged" tag.
    /// </summary>
    public string Tag = "Untagged";
}
