using UnityEngine;

/// <summary>
/// Marks an NPC spawned by AISpawner, so the spawner can find and remove all of them.
/// </summary>
public class PenguinAI : MonoBehaviour
{
}
