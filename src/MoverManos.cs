/*
 * Switches a character between its normal view and a hand-control mode driven by two visor
 * objects. Start removes the FullBodyBipedIK component and records where the visors sit. It then
 * gives the visors as arm targets, at weight zero, to the bl_HeatLookMecanim found in the
 * children. A loop then writes LeftHandValue into that component every half second. The camera
 * methods swap cameras and canvases, and the IK methods set the weight that the loop keeps
 * applying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;

public class MoverManos : MonoBehaviour {

    public FullBodyBipedIK MiIk;

    /// <summary>
    /// LeftHandValue is written to both the left and the right weight of PadreManos.
    /// </summary>
    public float LeftHandValue;
    public float RightHandValue;

    public Vector3 ValorDefaultLeft;
    public Vector3 ValorDefaultRight;

    public GameObject VisorLeft;
    public GameObject VisorRight;

    [SerializeField]
    MeshRenderer LeftRender;
    [SerializeField]
    MeshRenderer RightRender;

    public bool SinMovimiento;

    public GameObject CamaraPrimaria;
    [SerializeField]
    GameObject CamaraSecundaria;

    public GameObject CanvasMovimiento;

    GameObject CanvasPrincipal;

    public bl_HeatLookMecanim PadreManos;
    /// <summary>
    /// Far clip distance given to the primary camera in Start.
    /// </summary>
    public float VistaLejana=550;
    // Use this for initialization
    void Start ()
    {
        PadreManos = GetComponentInChildren<bl_HeatLookMecanim>();
        CamaraPrimaria.GetComponent<Camera>().farClipPlane = VistaLejana;
        // Looked up by name once; the two camera-mode methods hide and show it.
        CanvasPrincipal = GameObject.Find("Canvas Controls");
        Destroy(MiIk);
        LeftRender.enabled = false;
        RightRender.enabled = false;
        // Captured before any movement so that Resetear can return the visors here.
        ValorDefaultLeft = VisorLeft.transform.localPosition;
        ValorDefaultRight = VisorRight.transform.localPosition;
        Configurar();
        StartCoroutine(ActualizarIk());
    }

    public void Configurar()
    {
        PadreManos.BrazoLeft = VisorLeft.transform;
        PadreManos.BrazoRight = VisorRight.transform;
        DesactivarMovimientoIk();
    }

    public void ActivarMovimientoCamara()
    {
        LeftRender.enabled = true;
        RightRender.enabled = true;
        VisorLeft.SetActive(true);
        VisorRight.SetActive(true);
        CanvasMovimiento.SetActive(true);
        CamaraSecundaria.SetActive(true);
        CamaraPrimaria.SetActive(false);
        GetComponent<TerceraPersona>().ObjCamara.SetActive(false);
        CanvasPrincipal.SetActive(false);


    }

    public void DesactivarMovimientoCamera()
    {
        LeftRender.enabled = false;
        RightRender.enabled = false;
        VisorLeft.SetActive(false);
        VisorRight.SetActive(false);
        CanvasMovimiento.SetActive(false);
        // Leaving hand mode restores the primary camera in first-person mode and otherwise the
        // TerceraPersona camera object; the secondary camera is switched off in both cases.
        if (GetComponent<TerceraPersona>().PrimeraPersona == true)
        {
            CamaraPrimaria.SetActive(true);
            CamaraSecundaria.SetActive(false);
            GetComponent<TerceraPersona>().ObjCamara.SetActive(false);
        }
        else
        {
            CamaraPrimaria.SetActive(false);
            CamaraSecundaria.SetActive(false);
            GetComponent<TerceraPersona>().ObjCamara.SetActive(true);
        }
        CanvasPrincipal.SetActive(true);

    }

    public void ActivarMovimientoIk()
    {
        LeftHandValue = 1f;
        PadreManos.ValorLeft= LeftHandValue;
        PadreManos.ValorRigth= LeftHandValue;
    }

    public void DesactivarMovimientoIk()
    {
        LeftHandValue = 0f;
        PadreManos.ValorLeft = LeftHandValue;
        PadreManos.ValorRigth = LeftHandValue;
    }

    public void Resetear()
    {
        VisorLeft.transform.localPosition = ValorDefaultLeft;
        VisorRight.transform.localPosition = ValorDefaultRight;
    }


    /// <summary>
    /// Each run applies the weight, waits 0.5 s and starts a fresh copy of itself, so an outside
    /// change to ValorLeft or ValorRigth lasts at most half a second.
    /// </summary>
    IEnumerator ActualizarIk()
    {
        PadreManos.ValorLeft = LeftHandValue;
        PadreManos.ValorRigth = LeftHandValue;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(ActualizarIk());
    }
}
