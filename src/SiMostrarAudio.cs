/*
 * Destroys its GameObject on Awake when the stored AudioEmote setting is "No".
 */
using UnityEngine;
public class SiMostrarAudio : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
    {
        if(PlayerPrefs.GetString("AudioEmote") == "No")
        {
            Destroy(gameObject);
        }
	}
}
