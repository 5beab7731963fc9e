using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of MngUsuario's friend list: the friend's username and PlayFab id.
/// </summary>
public class botonFriend : MonoBehaviour
{
    public Text Nombre;
    public string id;
}
