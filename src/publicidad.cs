using UnityEngine;

/// <summary>
/// The ad flag on the "CHAT" object. Example_CustomCellData sets RepetidorPublicidad after a rewarded ad.
/// </summary>
public class publicidad : MonoBehaviour
{
    public bool RepetidorPublicidad;
}
