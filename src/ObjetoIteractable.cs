/*
 * Makes a networked object follow whichever player grabbed it. Agarrar and Liberar send buffered
 * RPCs through the server, so every client, including ones that join later, runs AgarrarRpc or
 * LiberarRpc. Those RPCs set or clear PadreTransform and switch colliders between trigger and
 * solid, and the Rigidbody between kinematic and physics-driven. Update copies the target's pose
 * each frame; with no target, a two-second countdown keeps reapplying the released physics state.
 */
using UnityEngine;
using HellTap.InteractionKit;


public class ObjetoIteractable : MonoBehaviour
{
    /// <summary>
    /// Gates PadreCollider changes; EspereCollider gates PadreCollider2, which Start never looks
    /// up, so it must be assigned in the inspector when that flag is on.
    /// </summary>
    [SerializeField] private bool BoxCollider = true;
    [SerializeField] private SpawnerJugador Padre;
    [SerializeField] private AgarrarUi PadreUi;
    private PhotonView PV;
    public Transform PadreTransform;
    [SerializeField] private BoxCollider PadreCollider;
    [SerializeField] private SphereCollider PadreCollider2;
    [SerializeField] private Rigidbody PadreRg;
    [SerializeField] private HellTap.InteractionKit.Interact PadreInteract;
    [SerializeField] private bool EspereCollider;


    private Transform Esta;
    /// <summary>
    /// Countdown in seconds used by Update while nothing holds the object; reset to 2 after each
    /// reapply.
    /// </summary>
    private float ReAgaint = 2;


    // Use this for initialization
    void Start()
    {
        Esta = transform;
        PV = GetComponent<PhotonView>();
        if (Padre == null)
        {
            Padre = GameObject.Find("Spawner").GetComponent<SpawnerJugador>();
        }

        if (PadreUi == null)
        {
            PadreUi = GameObject.Find("Boton Soltar").GetComponent<AgarrarUi>();
        }

        if (PadreCollider == null)
        {
            PadreCollider = GetComponent<BoxCollider>();
        }

        if (PadreRg == null)
        {
            PadreRg = GetComponent<Rigidbody>();
        }

        if (PadreInteract == null)
        {
            PadreInteract = GetComponentInChildren<HellTap.InteractionKit.Interact>();
        }
    }

    public void Agarrar()//se llama este metodo desde los    script de interactiones de la libreria de hell tap
    {
        // Sends the local player's object name; each receiver looks the player up by that name
        // with GameObject.Find.
        PV.RPC("AgarrarRpc", PhotonTargets.AllBufferedViaServer, Padre.EsteJugador.name);
        // Locally stored flag: 1 while holding, 0 after Liberar.
        PlayerPrefs.SetInt("ConObjeto", 1);
        PadreUi.BotonUI.SetActive(true);
    }

    public void Liberar()
    {
        PV.RPC("LiberarRpc", PhotonTargets.AllBufferedViaServer);
        PlayerPrefs.SetInt("ConObjeto", 0);
    }


    [PunRPC]
    void LiberarRpc()
    {
        PadreTransform = null;
        if (BoxCollider == true)
        {
            PadreCollider.isTrigger = false;
        }
        if (EspereCollider == true)
        {
            PadreCollider2.isTrigger = false;
        }
        PadreRg.isKinematic = false;
        PadreRg.useGravity = true;
        // Slot 0 mirrors the held state for the interaction kit: 1 held, 0 free.
        PadreInteract.localIntVariables[0] = 0;
    }

    [PunRPC]
    void AgarrarRpc(string Jugador)//esta variable es solo   para saber desde este metodo el nombre del jugador que lo agarro
    {
            GameObject JugadorObjeto = GameObject.Find(Jugador);
            // If no player matches the name, the target is left as it was, but the physics below
            // still switches to held.
            if (JugadorObjeto != null)
            {
                PadreTransform = JugadorObjeto.GetComponent<AgarrarItems>().Ruta;
                JugadorObjeto.GetComponent<AgarrarItems>().CacheObjeto = gameObject;
            }
            if (BoxCollider == true)
            {
                PadreCollider.isTrigger = true;
            }
            if (EspereCollider == true)
            {
                PadreCollider2.isTrigger = true;
            }
            PadreRg.useGravity = false;
            PadreRg.isKinematic = true;
            PadreInteract.localIntVariables[0] = 1;
    }
    void Update()
    {
        if (PadreTransform != null)
        {
            // The Rigidbody is kinematic while held, so physics does not fight this pose copy.
            Esta.SetPositionAndRotation(PadreTransform.position, PadreTransform.rotation);
        }
        else
        {
            // At 60 fps each frame subtracts about 0.0167, so the state below is reapplied roughly
            // every 120 frames.
            ReAgaint -= Time.deltaTime;
            if (ReAgaint <= 0)
            {
                PadreTransform = null;
                if (BoxCollider == true)
                {
                    PadreCollider.isTrigger = false;
                }
                if (EspereCollider == true)
                {
                    PadreCollider2.isTrigger = false;
                }
                PadreRg.isKinematic = false;
                PadreRg.useGravity = true;
                PadreInteract.localIntVariables[0] = 0;
                ReAgaint = 2;
            }
            
        }
    }
}
