/*
 * Leaves the current scene through a loader object. It can disconnect from Photon, clears the
 * pending room and map choices and waits two frames. It then asks "Looader Manager(Clone)" to
 * switch to the named scene with a fixed style.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadLevel : MonoBehaviour
{

    [SerializeField]
    private bool Disco;


    public void LoadLev(string LevelNombre)
    {
        
        StartCoroutine(LoadS(LevelNombre));
    }

    private IEnumerator LoadS(string LevelName)
    {
        if (Disco)
        {
            PhotonNetwork.Disconnect();
        }
        PlayerPrefs.SetString("IrRoom", string.Empty);
        PlayerPrefs.SetString("IrMapa", string.Empty);

        yield return null;
        yield return null;

        
        GameObject.Find("Looader Manager(Clone)").GetComponent<LO_SelectStyle>().SetStyle("Stock_Style_Virtual");
        GameObject.Find("Looader Manager(Clone)").GetComponent<LO_LoadScene>().ChangeToScene(LevelName);
    }
}
