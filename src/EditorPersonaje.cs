using System;
using System.Collections.Generic;
using UnityEngine;


public class EditorPersonaje : MonoBehaviour
{
    [SerializeField, Header("PADRE")]
    GameObject Costume1;
    [SerializeField, Header("RUTA")]
    Transform RutaEyes, RutaHair, RutaFace, RutaClothes, RutaCostume, RutaAccessory;
    [SerializeField, Header("Int")]
    int HairInt, HairTexturaInt,
        EyesInt, EyesTexturaInt,
        FaceTexturaInt,
        ClothesTexturaInt,
        SkinTexturaInt,
        FaceInt,
        AccessoryInt, AccessoryTexturaInt;
    public Shader unlitmat;

    [SerializeField] PhotonView PV;




    [SerializeField, Header("OBJETOS")]
    List<ObjetoTextura> EyesObj = new List<ObjetoTextura>();
    [SerializeField]
    List<ObjetoTextura> HairObj = new List<ObjetoTextura>();
    [SerializeField]
    List<Texture> FaceTexture = new List<Texture>();
    [SerializeField]
    List<Texture> ClothesTexture = new List<Texture>();
    [SerializeField]
    List<Texture> SkinTexture = new List<Texture>();
    [SerializeField]
    List<Mesh> FaceObject = new List<Mesh>();

    [SerializeField]
    List<ObjetoTextura> AccessoryObj = new List<ObjetoTextura>();



    public void Seleccionar()
    {
        // This fixed string is saved regardless of the choices made above; the choices themselves
        // are already stored under their own keys.
        PlayerPrefs.SetString("Personaje", "0-28");

        // Both lookups find the loader by its instantiated name, so renaming the prefab breaks
        // them.
        GameObject.Find("Looader Manager(Clone)").GetComponent<LO_SelectStyle>().SetStyle("Stock_Style_Virtual");
        GameObject.Find("Looader Manager(Clone)").GetComponent<LO_LoadScene>().ChangeToScene("lobby");


    }

    private void Start()
    {


        // PlayerPrefs returns 0 for keys never saved, so a first run starts every category at its
        // first entry.
        HairInt = PlayerPrefs.GetInt("HairInt");
        HairTexturaInt = PlayerPrefs.GetInt("HairTexturaInt");
        EyesInt = PlayerPrefs.GetInt("EyesInt");
        EyesTexturaInt = PlayerPrefs.GetInt("EyesTexturaInt");
        FaceTexturaInt = PlayerPrefs.GetInt("FaceTexturaInt");
        ClothesTexturaInt = PlayerPrefs.GetInt("ClothesTexturaInt");
        SkinTexturaInt = PlayerPrefs.GetInt("SkinTexturaInt");
        FaceInt = PlayerPrefs.GetInt("FaceInt");
        AccessoryInt = PlayerPrefs.GetInt("AccessoryInt");
        AccessoryTexturaInt = PlayerPrefs.GetInt("AccessoryTexturaInt");
        // With a PhotonView the look is applied through the RPC so other players see it; without
        // one it is applied locally only. Only the owning view sends, so each remote copy shows
        // its owner's saved values rather than the viewer's.
        if (GetComponent<PhotonView>() != null)
        {
            PV = GetComponent<PhotonView>();
            if (PV.isMine)
            {
                string Informacion = HairInt + "-" + HairTexturaInt + "-"
                + EyesInt + "-"
                + EyesTexturaInt + "-"
                + FaceTexturaInt + "-"
                + ClothesTexturaInt + "-"
                + SkinTexturaInt + "-"
                + FaceInt + "-"
                + AccessoryInt + "-"
                + AccessoryTexturaInt;



                // Buffered via the server, so players who join later also receive this look, and
                // the sender gets its own call back through the same path as everyone else.
                PV.RPC("AjustarRPC", PhotonTargets.AllBufferedViaServer, Informacion);
            }
        }
        else
        {
            string Informacion = HairInt + "-" + HairTexturaInt + "-"
                + EyesInt + "-"
                + EyesTexturaInt + "-"
                + FaceTexturaInt + "-"
                + ClothesTexturaInt + "-"
                + SkinTexturaInt + "-"
                + FaceInt + "-"
                + AccessoryInt + "-"
                + AccessoryTexturaInt;

            Ajustar(Informacion);

        }
    }

    /// <summary>
    /// True for 0 to cantidad - 1; with an empty list nothing is in range.
    /// </summary>
    private static bool EnRango(int indice, int cantidad)
    {
        return indice >= 0 && indice < cantidad;
    }

    [PunRPC]

    public void AjustarRPC(string Informacionsplit)
    {
        if (string.IsNullOrEmpty(Informacionsplit))
        {
            return;
        }

        string[] tokens = Informacionsplit.Split('-');
        // Ten dash-separated integers are expected, in the order Start builds them; extra tokens
        // are ignored, fewer drop the whole message.
        if (tokens.Length < 10)
        {
            return;
        }

        int[] valores = new int[10];
        for (int i = 0; i < valores.Length; i++)
        {
            // Any token that is not an integer (for example a negative sign lost to the dash
            // split) ends the call with nothing changed, so a bad message never leaves a
            // half-applied look.
            if (!int.TryParse(tokens[i], out valores[i]))
            {
                return;
            }
        }

        // A received string is applied only when every index fits its list: hair and eyebrow
        // texture indices are checked against the chosen item's own texture list, and the
        // accessory texture is checked only when that accessory has a mesh, matching the branch
        // below that reads it.
        if (!EnRango(valores[0], HairObj.Count) || !EnRango(valores[1], HairObj[valores[0]].Texturas.Count)
            || !EnRango(valores[2], EyesObj.Count) || !EnRango(valores[3], EyesObj[valores[2]].Texturas.Count)
            || !EnRango(valores[4], FaceTexture.Count)
            || !EnRango(valores[5], ClothesTexture.Count)
            || !EnRango(valores[6], SkinTexture.Count)
            || !EnRango(valores[7], FaceObject.Count)
            || !EnRango(valores[8], AccessoryObj.Count)
            || (AccessoryObj[valores[8]].Objeto != null && !EnRango(valores[9], AccessoryObj[valores[8]].Texturas.Count)))
        {
            return;
        }

        // Fields are overwritten only after validation, so a rejected message keeps the previous
        // look and indices.
        HairInt = valores[0];
        HairTexturaInt = valores[1];
        EyesInt = valores[2];
        EyesTexturaInt = valores[3];
        FaceTexturaInt = valores[4];
        ClothesTexturaInt = valores[5];
        SkinTexturaInt = valores[6];
        FaceInt = valores[7];
        AccessoryInt = valores[8];
        AccessoryTexturaInt = valores[9];

        //Hair

        RutaHair.transform.localPosition = HairObj[HairInt].Posicion;
        RutaHair.transform.localRotation = Quaternion.Euler(HairObj[HairInt].Rotacion);
        RutaHair.GetComponent<MeshFilter>().mesh = HairObj[HairInt].Objeto;
        // A new material per apply keeps each character's texture separate instead of editing a
        // shared asset.
        RutaHair.GetComponent<MeshRenderer>().material = new Material(unlitmat);
        RutaHair.GetComponent<MeshRenderer>().material.mainTexture = HairObj[HairInt].Texturas[HairTexturaInt];

        //EyeBrows
        RutaEyes.transform.localPosition = EyesObj[EyesInt].Posicion;
        RutaEyes.transform.localRotation = Quaternion.Euler(EyesObj[EyesInt].Rotacion);
        RutaEyes.GetComponent<MeshFilter>().mesh = EyesObj[EyesInt].Objeto;
        RutaEyes.GetComponent<MeshRenderer>().material = new Material(unlitmat);
        RutaEyes.GetComponent<MeshRenderer>().material.mainTexture = EyesObj[EyesInt].Texturas[EyesTexturaInt];



        //MustacheDIetailTexture
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = FaceTexture[FaceTexturaInt];
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = FaceTexture[FaceTexturaInt];



        //Cloth
        RutaClothes.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = ClothesTexture[ClothesTexturaInt];

        //FaceCostume
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = SkinTexture[SkinTexturaInt];
        // Skin goes on both the face and slot 1 of the costume so the two surfaces match.
        RutaCostume.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = SkinTexture[SkinTexturaInt];


        //Face


        RutaFace.GetComponent<SkinnedMeshRenderer>().sharedMesh = FaceObject[FaceInt];


        //ObjetoAccesorio

        if (AccessoryObj[AccessoryInt].Objeto != null)
        {
            RutaAccessory.transform.localPosition = AccessoryObj[AccessoryInt].Posicion;
            RutaAccessory.transform.localRotation = Quaternion.Euler(AccessoryObj[AccessoryInt].Rotacion);
            RutaAccessory.GetComponent<MeshFilter>().mesh = AccessoryObj[AccessoryInt].Objeto;
            RutaAccessory.GetComponent<MeshRenderer>().material = new Material(unlitmat);
            RutaAccessory.GetComponent<MeshRenderer>().material.mainTexture = AccessoryObj[AccessoryInt].Texturas[AccessoryTexturaInt];
        }
        else
        {
            RutaAccessory.GetComponent<MeshFilter>().mesh = null;

        }
    }

    /// <summary>
    /// Unlike AjustarRPC, this path does no range or format checks: a value saved for a list that
    /// has since become shorter throws here.
    /// </summary>
    public void Ajustar(string Informacionsplit)
    {
        string[] tokens = Informacionsplit.Split('-');

        HairInt = int.Parse(tokens[0]);
        HairTexturaInt = int.Parse(tokens[1]);
        EyesInt = int.Parse(tokens[2]);
        EyesTexturaInt = int.Parse(tokens[3]);
        FaceTexturaInt = int.Parse(tokens[4]);
        ClothesTexturaInt = int.Parse(tokens[5]);
        SkinTexturaInt = int.Parse(tokens[6]);
        FaceInt = int.Parse(tokens[7]);
        AccessoryInt = int.Parse(tokens[8]);
        AccessoryTexturaInt = int.Parse(tokens[9]);

        //Hair

        RutaHair.transform.localPosition = HairObj[HairInt].Posicion;
        RutaHair.transform.localRotation = Quaternion.Euler(HairObj[HairInt].Rotacion);
        RutaHair.GetComponent<MeshFilter>().mesh = HairObj[HairInt].Objeto;
        RutaHair.GetComponent<MeshRenderer>().material = new Material(unlitmat);
        RutaHair.GetComponent<MeshRenderer>().material.mainTexture = HairObj[HairInt].Texturas[HairTexturaInt];

        //EyeBrows
        RutaEyes.transform.localPosition = EyesObj[EyesInt].Posicion;
        RutaEyes.transform.localRotation = Quaternion.Euler(EyesObj[EyesInt].Rotacion);
        RutaEyes.GetComponent<MeshFilter>().mesh = EyesObj[EyesInt].Objeto;
        RutaEyes.GetComponent<MeshRenderer>().material = new Material(unlitmat);
        RutaEyes.GetComponent<MeshRenderer>().material.mainTexture = EyesObj[EyesInt].Texturas[EyesTexturaInt];



        //MustacheDIetailTexture
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = FaceTexture[FaceTexturaInt];
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = FaceTexture[FaceTexturaInt];



        //Cloth
        RutaClothes.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = ClothesTexture[ClothesTexturaInt];

        //FaceCostume
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = SkinTexture[SkinTexturaInt];
        RutaCostume.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = SkinTexture[SkinTexturaInt];


        //Face


        RutaFace.GetComponent<SkinnedMeshRenderer>().sharedMesh = FaceObject[FaceInt];


        //ObjetoAccesorio

        if (AccessoryObj[AccessoryInt].Objeto != null)
        {
            RutaAccessory.transform.localPosition = AccessoryObj[AccessoryInt].Posicion;
            RutaAccessory.transform.localRotation = Quaternion.Euler(AccessoryObj[AccessoryInt].Rotacion);
            RutaAccessory.GetComponent<MeshFilter>().mesh = AccessoryObj[AccessoryInt].Objeto;
            RutaAccessory.GetComponent<MeshRenderer>().material = new Material(unlitmat);
            RutaAccessory.GetComponent<MeshRenderer>().material.mainTexture = AccessoryObj[AccessoryInt].Texturas[AccessoryTexturaInt];
        }
        else
        {
            RutaAccessory.GetComponent<MeshFilter>().mesh = null;

        }
    }




    /// <summary>
    /// Moves to the next hair style, resetting its texture to the first, then saves both. Clamped
    /// at the last entry, with no wrap-around.
    /// </summary>
    public void SiguienteHair()
        {
            HairInt++;
            HairTexturaInt = 0;
            // Clamps at Count - 1; e.g. with 5 styles, index 4 stays 4. With an empty list this
            // yields -1 and the lookup below throws.
            if (HairInt >= HairObj.Count - 1)
            {
                HairInt = HairObj.Count - 1;
            }

            // Removes any children under the hair anchor so only the mesh on the anchor itself is
            // shown.
            for (int i = 0; i < RutaHair.childCount; i++)
            {
                Destroy(RutaHair.GetChild(i).gameObject);
            }

            RutaHair.transform.localPosition = HairObj[HairInt].Posicion;
            RutaHair.transform.localRotation = Quaternion.Euler(HairObj[HairInt].Rotacion);
            RutaHair.GetComponent<MeshFilter>().mesh = HairObj[HairInt].Objeto;
            RutaHair.GetComponent<MeshRenderer>().material = new Material(unlitmat);
            RutaHair.GetComponent<MeshRenderer>().material.mainTexture = HairObj[HairInt].Texturas[HairTexturaInt];
            PlayerPrefs.SetInt("HairInt", HairInt);
            PlayerPrefs.SetInt("HairTexturaInt", HairTexturaInt);





        }
    public void AnteriorHair()
    {
        HairInt--;
        HairTexturaInt = 0;
        // Clamps at 0 with no wrap-around to the last style.
        if (HairInt <= 0)
        {
            HairInt = 0;
        }
        for (int i = 0; i < RutaHair.childCount; i++)
        {
            Destroy(RutaHair.GetChild(i).gameObject);
        }
        RutaHair.transform.localPosition = HairObj[HairInt].Posicion;
        RutaHair.transform.localRotation = Quaternion.Euler(HairObj[HairInt].Rotacion);
        RutaHair.GetComponent<MeshFilter>().mesh = HairObj[HairInt].Objeto;
        RutaHair.GetComponent<MeshRenderer>().material = new Material(unlitmat);
        RutaHair.GetComponent<MeshRenderer>().material.mainTexture = HairObj[HairInt].Texturas[HairTexturaInt];
        PlayerPrefs.SetInt("HairInt", HairInt);
        PlayerPrefs.SetInt("HairTexturaInt", HairTexturaInt);
    }

    /// <summary>
    /// Stays within the current style's textures; the index was reset to 0 when the style changed,
    /// so it is always counted from that style's list.
    /// </summary>
    public void SiguienteHairTexture()
    {
        HairTexturaInt++;
        if (HairTexturaInt >= HairObj[HairInt].Texturas.Count - 1)
        {
            HairTexturaInt = HairObj[HairInt].Texturas.Count - 1;
        }


        RutaHair.GetComponent<MeshRenderer>().material.mainTexture = HairObj[HairInt].Texturas[HairTexturaInt];
        PlayerPrefs.SetInt("HairTexturaInt", HairTexturaInt);


    }
    public void AnteriorHairTexture()
    {
        HairTexturaInt--;
        if (HairTexturaInt <= 0)
        {
            HairTexturaInt = 0;
        }


        RutaHair.GetComponent<MeshRenderer>().material.mainTexture = HairObj[HairInt].Texturas[HairTexturaInt];
        PlayerPrefs.SetInt("HairTexturaInt", HairTexturaInt);


    }

    /// <summary>
    /// Same steps as SiguienteHair, for the eyebrows anchor and list.
    /// </summary>
    public void SiguienteEyes()
    {
        EyesInt++;
        EyesTexturaInt = 0;
        if (EyesInt >= EyesObj.Count - 1)
        {
            EyesInt = EyesObj.Count - 1;
        }

        for (int i = 0; i < RutaEyes.childCount; i++)
        {
            Destroy(RutaEyes.GetChild(i).gameObject);
        }

        RutaEyes.transform.localPosition = EyesObj[EyesInt].Posicion;
        RutaEyes.transform.localRotation = Quaternion.Euler(EyesObj[EyesInt].Rotacion);
        RutaEyes.GetComponent<MeshFilter>().mesh = EyesObj[EyesInt].Objeto;
        RutaEyes.GetComponent<MeshRenderer>().material = new Material(unlitmat);
        RutaEyes.GetComponent<MeshRenderer>().material.mainTexture = EyesObj[EyesInt].Texturas[EyesTexturaInt];
        PlayerPrefs.SetInt("EyesTexturaInt", EyesTexturaInt);
        PlayerPrefs.SetInt("EyesInt", EyesInt);


    }

    public void AnteriorEyes()
    {
        EyesInt--;
        EyesTexturaInt = 0;
        if (EyesInt <= 0)
        {
            EyesInt = 0;
        }

        for (int i = 0; i < RutaEyes.childCount; i++)
        {
            Destroy(RutaEyes.GetChild(i).gameObject);
        }
        RutaEyes.transform.localPosition = EyesObj[EyesInt].Posicion;
        RutaEyes.transform.localRotation = Quaternion.Euler(EyesObj[EyesInt].Rotacion);
        RutaEyes.GetComponent<MeshFilter>().mesh = EyesObj[EyesInt].Objeto;
        RutaEyes.GetComponent<MeshRenderer>().material = new Material(unlitmat);
        RutaEyes.GetComponent<MeshRenderer>().material.mainTexture = EyesObj[EyesInt].Texturas[EyesTexturaInt];
        PlayerPrefs.SetInt("EyesTexturaInt", EyesTexturaInt);
        PlayerPrefs.SetInt("EyesInt", EyesInt);



    }

    public void SiguienteEyesTexture()
    {
        EyesTexturaInt++;
        if (EyesTexturaInt >= EyesObj[EyesInt].Texturas.Count - 1)
        {
            EyesTexturaInt = EyesObj[EyesInt].Texturas.Count - 1;
        }


        RutaEyes.GetComponent<MeshRenderer>().material.mainTexture = EyesObj[EyesInt].Texturas[EyesTexturaInt];
        PlayerPrefs.SetInt("EyesTexturaInt", EyesTexturaInt);


    }
    public void AnteriorEyesTexture()
    {
        EyesTexturaInt--;
        if (EyesTexturaInt <= 0)
        {
            EyesTexturaInt = 0;
        }


        RutaEyes.GetComponent<MeshRenderer>().material.mainTexture = EyesObj[EyesInt].Texturas[EyesTexturaInt];
        PlayerPrefs.SetInt("EyesTexturaInt", EyesTexturaInt);


    }


    /// <summary>
    /// Both detail slots change together, as in AjustarRPC, so the face stays consistent with what
    /// other players receive.
    /// </summary>
    public void SiguienteFaceTexture()
    {
        FaceTexturaInt++;
        if (FaceTexturaInt >= FaceTexture.Count - 1)
        {
            FaceTexturaInt = FaceTexture.Count - 1;
        }
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = FaceTexture[FaceTexturaInt];
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = FaceTexture[FaceTexturaInt];
        PlayerPrefs.SetInt("FaceTexturaInt", FaceTexturaInt);


    }
    public void AnteriorFaceTexture()
    {
        FaceTexturaInt--;
        if (FaceTexturaInt <= 0)
        {
            FaceTexturaInt = 0;
        }
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = FaceTexture[FaceTexturaInt];
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = FaceTexture[FaceTexturaInt];
        PlayerPrefs.SetInt("FaceTexturaInt", FaceTexturaInt);

    }

    public void SiguienteClothesTexture()
    {
        ClothesTexturaInt++;
        if (ClothesTexturaInt >= ClothesTexture.Count - 1)
        {
            ClothesTexturaInt = ClothesTexture.Count - 1;
        }
        RutaClothes.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = ClothesTexture[ClothesTexturaInt];
        PlayerPrefs.SetInt("ClothesTexturaInt", ClothesTexturaInt);


    }
    public void AnteriorClothesTexture()
    {
        ClothesTexturaInt--;
        if (ClothesTexturaInt <= 0)
        {
            ClothesTexturaInt = 0;
        }
        RutaClothes.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = ClothesTexture[ClothesTexturaInt];
        PlayerPrefs.SetInt("ClothesTexturaInt", ClothesTexturaInt);
    }


    ////////////SKINTEXTURE
    
    public void SiguienteSkinTexture()
    {
        SkinTexturaInt++;
        if (SkinTexturaInt >= SkinTexture.Count - 1)
        {
            SkinTexturaInt = SkinTexture.Count - 1;
        }
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = SkinTexture[SkinTexturaInt];
        RutaCostume.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = SkinTexture[SkinTexturaInt];
        PlayerPrefs.SetInt("SkinTexturaInt", SkinTexturaInt);

    }
    public void AnteriorSkinTexture()
    {
        SkinTexturaInt--;
        if (SkinTexturaInt <= 0)
        {
            SkinTexturaInt = 0;
        }
        RutaFace.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = SkinTexture[SkinTexturaInt];
        RutaCostume.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = SkinTexture[SkinTexturaInt];
        PlayerPrefs.SetInt("SkinTexturaInt", SkinTexturaInt);

    }
    

    //////Face
    public void SiguienteFace()
    {
        FaceInt++;
        if (FaceInt >= FaceObject.Count - 1)
        {
            FaceInt = FaceObject.Count - 1;
        }

        RutaFace.GetComponent<SkinnedMeshRenderer>().sharedMesh = FaceObject[FaceInt];
        PlayerPrefs.SetInt("FaceInt", FaceInt);
    }
    public void AnteriorFace()
    {
        FaceInt--;
        if (FaceInt <= 0)
        {
            FaceInt = 0;
        }
        RutaFace.GetComponent<SkinnedMeshRenderer>().sharedMesh = FaceObject[FaceInt];
        PlayerPrefs.SetInt("FaceInt", FaceInt);
    }

   

    //////Accessory


    public void SiguienteAccessory()
    {
        AccessoryInt++;
        AccessoryTexturaInt = 0;

        if (AccessoryInt >= AccessoryObj.Count - 1)
        {
            AccessoryInt = AccessoryObj.Count - 1;

        }

        if (AccessoryObj[AccessoryInt].Objeto != null)
        {
            RutaAccessory.transform.localPosition = AccessoryObj[AccessoryInt].Posicion;
            RutaAccessory.transform.localRotation = Quaternion.Euler(AccessoryObj[AccessoryInt].Rotacion);
            RutaAccessory.GetComponent<MeshFilter>().mesh = AccessoryObj[AccessoryInt].Objeto;
            RutaAccessory.GetComponent<MeshRenderer>().material = new Material(unlitmat);
            RutaAccessory.GetComponent<MeshRenderer>().material.mainTexture = AccessoryObj[AccessoryInt].Texturas[AccessoryTexturaInt];
        }
        else
        {
            RutaAccessory.GetComponent<MeshFilter>().mesh = null;

        }

        PlayerPrefs.SetInt("AccessoryTexturaInt", AccessoryTexturaInt);
        PlayerPrefs.SetInt("AccessoryInt", AccessoryInt);

    }

    public void AnteriorAccessory()
    {
        AccessoryInt--;
        AccessoryTexturaInt = 0;
        if (AccessoryInt <= 0)
        {
            AccessoryInt = 0;

        }

        if (AccessoryObj[AccessoryInt].Objeto != null)
        {
            RutaAccessory.transform.localPosition = AccessoryObj[AccessoryInt].Posicion;
            RutaAccessory.transform.localRotation = Quaternion.Euler(AccessoryObj[AccessoryInt].Rotacion);
            RutaAccessory.GetComponent<MeshFilter>().mesh = AccessoryObj[AccessoryInt].Objeto;
            RutaAccessory.GetComponent<MeshRenderer>().material = new Material(unlitmat);
            RutaAccessory.GetComponent<MeshRenderer>().material.mainTexture = AccessoryObj[AccessoryInt].Texturas[AccessoryTexturaInt];
        }
        else
        {
            RutaAccessory.GetComponent<MeshFilter>().mesh = null;

        }

        PlayerPrefs.SetInt("AccessoryTexturaInt", AccessoryTexturaInt);
        PlayerPrefs.SetInt("AccessoryInt", AccessoryInt);






    }

    /// <summary>
    /// The index is clamped to the texture list even for an entry without a mesh, but it is only
    /// shown when a mesh exists; with an empty texture list it stays 0, so the saved look still
    /// parses.
    /// </summary>
    public void SiguienteAccessoryTexture()
    {
        AccessoryTexturaInt++;
        if (AccessoryTexturaInt >= AccessoryObj[AccessoryInt].Texturas.Count - 1)
        {
            AccessoryTexturaInt = Mathf.Max(AccessoryObj[AccessoryInt].Texturas.Count - 1, 0);
        }
        if (AccessoryObj[AccessoryInt].Objeto != null)
        {
            RutaAccessory.GetComponent<MeshRenderer>().material.mainTexture = AccessoryObj[AccessoryInt].Texturas[AccessoryTexturaInt];

        }
        PlayerPrefs.SetInt("AccessoryTexturaInt", AccessoryTexturaInt);





    }
    /// <summary>
    /// Same rule as SiguienteAccessoryTexture, stepping down and stopping at 0.
    /// </summary>
    public void AnteriorAccessoryTexture()
    {
        AccessoryTexturaInt--;
        if (AccessoryTexturaInt <= 0)
        {
            AccessoryTexturaInt = 0;
        }
        if (AccessoryObj[AccessoryInt].Objeto != null)
        {
            RutaAccessory.GetComponent<MeshRenderer>().material.mainTexture = AccessoryObj[AccessoryInt].Texturas[AccessoryTexturaInt];
        }

        PlayerPrefs.SetInt("AccessoryTexturaInt", AccessoryTexturaInt);



    }


}
