/*
 * Runs one round of a multi-floor match over Photon. In Awake the master client picks a random
 * colour index and one random map per floor, stored as room properties CM and P0, P1 and so on.
 * Start spawns the floors from these and spawns this client's player above the top floor. It then
 * waits for a second player, runs a countdown and starts VerificarJugadores. Once at most one
 * Player remains, the master announces the winner, destroys networked objects and reloads Game.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Juego1
{
    public class GameManager : Photon.PunBehaviour
    {
        public GameObject[] mapas;

        public Color[] coloresMapa;
        
        [Range(1, 5)]
        public int nPisos;
        
        /// <summary>
        /// Floor i sits at height i × separacionPisos; with 3 floors and 10, floors are at 0, 10
        /// and 20, and players spawn at (3-1)×10+5 = 25.
        /// </summary>
        [Range(2,20)]
        public int separacionPisos;

        public GameObject jugadorPrefab;

        [HideInInspector]
        public bool mapaCreado;

        [HideInInspector]
        public bool jugar;


        private GameObject UIEsperando;

        private Text UITextGanador;
        
        [HideInInspector]
        public bool enEspera;

        public static GameManager Instance;
        [SerializeField]
        private Text Contador;
        [SerializeField]
        private GameObject VentanaMonedas;
        [SerializeField]
        private Text TextoMonedas;
        
        private void Awake()
        {
            UIEsperando = GameObject.Find("Esperando");
            UITextGanador = GameObject.Find("Text Ganador").GetComponent<Text>();
            
            if (PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.room.CustomProperties.Clear();
                ExitGames.Client.Photon.Hashtable propiedadesMapa = new ExitGames.Client.Photon.Hashtable();
                
                // Random.Range with ints excludes the upper bound, so every stored index is valid
                // for coloresMapa and mapas.
                propiedadesMapa.Add("CM", Random.Range(0, coloresMapa.Length));
                
                for (int i = 0; i < nPisos; i++)
                {
                    propiedadesMapa.Add("P"+i, Random.Range(0, mapas.Length));
                }
                
                PhotonNetwork.room.SetCustomProperties(propiedadesMapa);
            }
            
            Instance = this;
        }

        public void ChangeLayers(GameObject go, string name)
        {
            ChangeLayers(go, LayerMask.NameToLayer(name));
        }

        /// <summary>
        /// Applies the layer to the object and, recursively, to every descendant.
        /// </summary>
        public void ChangeLayers(GameObject go, int layer)
        {
            go.layer = layer;
            foreach (Transform child in go.transform)
            {
                ChangeLayers(child.gameObject, layer);
            }
        }
        
        
        IEnumerator Start()
        {
            // Static counters reset each time this scene starts, so floor and cube names count
            // from zero again.
            CreadorMapa.nMapa = 0;
            CreadorMapa.nCubos = 0;
            UIEsperando.SetActive(true);
            VentanaMonedas.SetActive(false);
            
            // Only the master spawns floors, as scene objects that other clients receive over the
            // network.
            if (PhotonNetwork.isMasterClient)
            {
                for (int i = 0; i < nPisos; i++)
                {
                    PhotonNetwork.InstantiateSceneObject(mapas[(int)PhotonNetwork.room.CustomProperties["P"+i]].name,
                        Vector3.up*i*separacionPisos,Quaternion.identity,0);
                }
            }


                enEspera = false;
            
            PhotonNetwork.playerName = PlayerPrefs.GetString("Username");
            GameObject Jugador = PhotonNetwork.Instantiate(jugadorPrefab.name,
                    new Vector3(0, (Instance.nPisos-1)*Instance.separacionPisos+5, 0), Quaternion.identity, 0);
            Jugador.name = PhotonNetwork.playerName;
            ChangeLayers(Jugador, "Personaje");
            if (!Instance.enEspera)
            {
                // Polls every half second until the room holds two players before enabling play
                // and the countdown.
                while (PhotonNetwork.room.PlayerCount < 2)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                Instance.mapaCreado = true;
                Instance.jugar = true;
                StartCoroutine(CargandoEspera());
            }
            StartCoroutine(VerificarJugadores());
            UIEsperando.SetActive(false);   
        }
        /// <summary>
        /// Counts 6 to 1 and GO at one-second steps, then clears the text, about seven seconds in
        /// all.
        /// </summary>
        IEnumerator CargandoEspera()
        {
            Contador.text = "6";
            yield return new WaitForSeconds(1f);
            Contador.text = "5";
            yield return new WaitForSeconds(1f);
            Contador.text = "4";
            yield return new WaitForSeconds(1f);
            Contador.text = "3";
            yield return new WaitForSeconds(1f);
            Contador.text = "2";
            yield return new WaitForSeconds(1f);
            Contador.text = "1";
            yield return new WaitForSeconds(1f);
            Contador.text = "GO";
            yield return new WaitForSeconds(1f);
            Contador.text = string.Empty;
        }
        void Update()
        {
            if (Instance.enEspera)
            {
                GameObject.FindGameObjectWithTag("MainCamera").transform.RotateAround(Vector3.zero, Vector3.up, 20 * Time.deltaTime);
            }
        }
        public IEnumerator VerificarJugadores()
        {
            // First waits until at least two Player-tagged objects exist, so the end check below
            // cannot fire before opponents spawn.
            while (GameObject.FindGameObjectsWithTag("Player").Length < 2)
            {
                yield return new WaitForSeconds(0.5f);
            }

            // The round ends when one or zero Player objects remain, checked every 0.1 seconds.
            while (GameObject.FindGameObjectsWithTag("Player").Length > 1)
            {
                yield return new WaitForSeconds(0.1f);
            }
            
            Instance.jugar = false;
            
            while (true)
            {
                if (PhotonNetwork.isMasterClient)
                {
                    // One survivor wins by its owner's nickname; none left is announced as DRAW.
                    if (GameObject.FindGameObjectsWithTag("Player").Length == 1)
                    {
                        photonView.RPC("MostrarGanador", PhotonTargets.All,
                            GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<PhotonView>().owner.NickName);
                    }
                    else
                    {
                        photonView.RPC("MostrarGanador", PhotonTargets.All,
                            "DRAW");
                    }

                    // Gives clients two seconds to show the result, then removes networked objects
                    // and reloads Game on every client.
                    yield return new WaitForSeconds(2f);
                    PhotonNetwork.DestroyAll();
                    yield return new WaitForSeconds(0.2f);
                    photonView.RPC("Reiniciar", PhotonTargets.All);
                }

                // The loop runs again after three seconds on every client; only the master acts in
                // it.
                yield return new WaitForSeconds(3);
            }
        }

        /// <summary>
        /// Loads lobby right away after requesting to leave; OnLeftRoom later loads Launcher when
        /// Photon reports the exit.
        /// </summary>
        public void LeaveRoom()
        {
            PhotonNetwork.LeaveRoom();
            Application.LoadLevel("lobby");
        }

        public override void OnLeftRoom()
        {
            SceneManager.LoadScene("Launcher");   
        }

        [PunRPC]
        private void Reiniciar()
        {
            PhotonNetwork.LoadLevel("Game");
        }

        [PunRPC]
        private void MostrarGanador(string ID)
        {
            VentanaMonedas.SetActive(true);

            // The winner gets 75 coins and one more SkinHalloween count; every other client gets
            // 15, also on a DRAW.
            if (ID == PlayerPrefs.GetString("Username"))
            {
                GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 75,true, false);
                PlayerPrefs.SetInt("SkinHalloween",PlayerPrefs.GetInt("SkinHalloween")+1);
                TextoMonedas.text = "+75";
            }
            else
            {
                GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, 15,true, false);
                TextoMonedas.text = "+15";
            }
            UITextGanador.enabled = true;
            UITextGanador.text = "Gana: " + ID;
        }
    }
}
