/*
 * Switches the locally owned player between first-person, third-person and free-fly cameras. Awake
 * shrinks the player in the "Asia" scene and, for the owner only, creates the camera objects as
 * children and caches head transforms and mouse-look scripts. The switch methods then enable or
 * disable the first-person mouse looks, the first-person camera window, the follow camera and the
 * fly camera. PrimeraPersona records which mode CerrarFlyCamera returns to.
 */
using UnityEngine;

public class TerceraPersona : MonoBehaviour {

    private GameObject Target;

    private GameObject Jugador;

    [SerializeField]
    private GameObject Vacio;

    public GameObject ObjCamara;

    public bl_MouseLook[] Listado;

    public GameObject VentanaCamara;

    private bl_PlayerAnimator PadreCabeza;

    private Transform CabezaTer;

    private Transform CabezaPri;

    public GameObject CamaraFly;

    public bool PrimeraPersona = true;

    public float DisminuarTamañoAsia = 0.3f;

    private void Awake()
    {
        // Subtracts 30% of the z scale from every axis and overwrites DisminuarTamañoAsia with
        // that amount. A scale of (1,1,1) becomes (0.7,0.7,0.7); (2,1,1) becomes (1.7,0.7,0.7).
        if (Application.loadedLevelName == "Asia")
        {
            Vector3 NewScale = this.transform.localScale;
            DisminuarTamañoAsia = this.transform.localScale.z * 0.3f;
            NewScale.z = this.transform.localScale.z - DisminuarTamañoAsia;
            NewScale.x = this.transform.localScale.x - DisminuarTamañoAsia;
            NewScale.y = this.transform.localScale.y - DisminuarTamañoAsia;
            this.transform.localScale = NewScale;
        }

        // Only the owner's instance sets up cameras. On other clients these fields stay as
        // assigned in the inspector, and the switch methods rely on this setup.
        if (GetComponent<PhotonView>().isMine)
        {
            Jugador = this.gameObject;
            // Instantiate replaces the prefab references in CamaraFly and ObjCamara with the
            // spawned children, so later calls toggle the instances.
            CamaraFly = Instantiate(CamaraFly, Jugador.transform);
            PadreCabeza = transform.GetChild(1).GetComponent<bl_PlayerAnimator>();
            // Child-index paths depend on the player prefab's hierarchy order; reordering children
            // changes which objects these resolve to.
            VentanaCamara = this.gameObject.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
            Target = Instantiate(Vacio, Jugador.transform);
            ObjCamara = Instantiate(ObjCamara, Jugador.transform);
            ObjCamara.GetComponent<CameraFollow>().CameraFollowObj = Target;
            ObjCamara.GetComponent<CameraFollow>().Jugador = Jugador.transform;
            ObjCamara.GetComponent<CameraFollow>().PadreMove = GetComponent<bl_PlayerMovement>();
            ObjCamara.SetActive(false);
            // CabezaTer and CabezaPri are the head-look targets handed to the animator when
            // switching to third or first person.
            CabezaTer = ObjCamara.transform.GetChild(0).GetChild(0).transform;
            CabezaPri = this.gameObject.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
            Listado = Jugador.GetComponentsInChildren<bl_MouseLook>();

        }
    }

    /// <summary>
    /// Turns off every other view and resets the fly camera to its parent's position with identity
    /// rotation.
    /// </summary>
    public void AbrirFlyCamara()
    {
        for (int i = 0; i < Listado.Length; i++)
        {
            Listado[i].enabled = false;
        }
        VentanaCamara.SetActive(false);
        ObjCamara.SetActive(false);
        CamaraFly.SetActive(true);
        CamaraFly.transform.localPosition = Vector3.zero;
        Quaternion rotationQ;
        rotationQ = new Quaternion();
        rotationQ.eulerAngles = Vector3.zero;
        CamaraFly.transform.localRotation = rotationQ;
    }

    /// <summary>
    /// Returns to whichever mode PrimeraPersona records; the fly camera is hidden in both cases.
    /// </summary>
    public void CerrarFlyCamera()
    {
        if (PrimeraPersona)
        {
            for (int i = 0; i < Listado.Length; i++)
            {
                Listado[i].enabled = true;
            }
            VentanaCamara.SetActive(true);
            ObjCamara.SetActive(false);
            CamaraFly.SetActive(false);
        }
        else
        {
            for (int i = 0; i < Listado.Length; i++)
            {
                Listado[i].enabled = false;
            }
            VentanaCamara.SetActive(false);
            ObjCamara.SetActive(true);
            CamaraFly.SetActive(false);
        }
        
    }

    /// <summary>
    /// Switches to the follow camera, records third-person mode and points the animator's head
    /// target at the third-person transform.
    /// </summary>
    public void abrirTerceraPersona()
    {
        for (int i = 0; i < Listado.Length; i++)
        {
            Listado[i].enabled = false;
        }
        VentanaCamara.SetActive(false);
        ObjCamara.SetActive(true);
        PrimeraPersona = false;
        PadreCabeza.mTarget = CabezaTer;
    }

    /// <summary>
    /// Reverses abrirTerceraPersona, restoring mouse look, the first-person window and the
    /// first-person head target.
    /// </summary>
    public void AbrirPrimeraPersona()
    {
        for (int i = 0; i < Listado.Length; i++)
        {
            Listado[i].enabled = true;
        }
        VentanaCamara.SetActive(true);
        ObjCamara.SetActive(false);
        PrimeraPersona = true;
        PadreCabeza.mTarget = CabezaPri;
    }
}
