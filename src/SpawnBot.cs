/*
 * On the master client, network-instantiates one botObj per position entry, using that transform's
 * position and rotation.
 */
using UnityEngine;

public class SpawnBot : MonoBehaviour
{

    public Transform[] position;

    public GameObject botObj;
    
    public void CargarBots()
    {


        if (PhotonNetwork.isMasterClient)
        {
            CreateBot();
        }


    }

    void CreateBot()
    {

        for (int i = 0; i < position.Length; i++)
        {

            // Photon instantiates the prefab by name, so botObj's name must match a prefab Photon
            // can load.
            PhotonNetwork.Instantiate(botObj.name, position[i].position, position[i].rotation, 0);
        }

    }
}
