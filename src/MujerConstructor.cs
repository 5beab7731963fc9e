/*
 * Builds a customizable female character from indexed lists of clothing and accessory objects,
 * showing one entry per category and storing each chosen index in PlayerPrefs. Without a
 * PhotonView, Start reads the saved indices and shows that look locally. The step methods then
 * move an index, swap which object is shown and save the new index. With a PhotonView, only the
 * owner sends its seven indices as one dash-separated string in a buffered RPC. Every receiver
 * then keeps the chosen objects and destroys the rest. The body material's "_AlphaTex" is taken
 * from the chosen shirt, with one mask for a skirt and another for pants.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemCamisaMujer
{
    public Texture MaskConFalda;
    public Texture MaskConPantalon;
    public GameObject Item;
    public bool Desbloqueado = true;
}
[System.Serializable]
public class PantalonMujer
{
    public bool EsPantalon;
    public GameObject Item;
    public bool Desbloqueado = true;
}

public class MujerConstructor : MonoBehaviour
{
    [Header("BODY")]
    public Shader UnlitShader;
    public Texture BodyTexture;
    public SkinnedMeshRenderer RutaBody;

    /// <summary>
    /// Per-instance body material made from UnlitShader in Start or the RPC. The pants and shirt
    /// step methods write "_AlphaTex" on it, so it must exist before they run.
    /// </summary>
    public Material GuardaM;

    [Header("Eyes")]
    public Shader UnlitShaderEyes;
    public SkinnedMeshRenderer EyeSkinned;
    public Material SkinnedEyeR;
    public Material SkinnedEyeL;

    [Header("CONTADORES")]
    public int ContadorCamisaMujer;
    public int ContadorCabelloMujer;
    public int ContadorEyesMujer;
    public int ContadorPantsMujer;
    public int ContadorColaMujer;
    public int ContadorCuernoMujer;
    public int ContadorTipoOjosMujer;

    /// <summary>
    /// True when the selected Pantalones entry is pants. It decides between MaskConPantalon and
    /// MaskConFalda.
    /// </summary>
    public bool TienePantalones;

    /// <summary>
    /// Left null for an offline character: Start then builds from PlayerPrefs instead of using the
    /// RPC.
    /// </summary>
    public PhotonView PV;

    [Header("LISTADOS OBJETOS")]
    public List<ItemCamisaMujer> Camisas = new List<ItemCamisaMujer>();
    public List<GameObject> Cabellos = new List<GameObject>();
    public List<Ojos> EyesOjos = new List<Ojos>();
    public List<PantalonMujer> Pantalones = new List<PantalonMujer>();
    public List<GameObject> Colas = new List<GameObject>();
    public List<GameObject> Cuernos = new List<GameObject>();
    public List<GameObject> TipoOjos = new List<GameObject>();
    /// <summary>
    /// Receives the owner's selection, e.g. "2-0-1-3-0-1-0", which is shirt 2, hair 0, eyes 1,
    /// pants 3, tail 0, horn 1, eye type 0. It returns silently if the string is empty, has fewer
    /// than seven parts or has a part that is not an int. Parts after the seventh are ignored.
    /// </summary>
    [PunRPC]
    private void AjustarCacheRpc(string Datos)
    {
        if (string.IsNullOrEmpty(Datos))
        {
            return;
        }
        string[] Ajustes = Datos.Split('-');
        if (Ajustes.Length < 7)
        {
            return;
        }
        // These locals shadow the fields of the same names, so the parsed values drive only this
        // call and the public counters keep their earlier values.
        int ContadorCamisaMujer;
        int ContadorCabelloMujer;
        int ContadorEyesMujer;
        int ContadorPantsMujer;
        int ContadorColaMujer;
        int ContadorCuernoMujer;
        int ContadorTipoOjosMujer;
        if (!int.TryParse(Ajustes[0], out ContadorCamisaMujer) ||
            !int.TryParse(Ajustes[1], out ContadorCabelloMujer) ||
            !int.TryParse(Ajustes[2], out ContadorEyesMujer) ||
            !int.TryParse(Ajustes[3], out ContadorPantsMujer) ||
            !int.TryParse(Ajustes[4], out ContadorColaMujer) ||
            !int.TryParse(Ajustes[5], out ContadorCuernoMujer) ||
            !int.TryParse(Ajustes[6], out ContadorTipoOjosMujer))
        {
            return;
        }

        // New eye materials replace slots 0 (left) and 1 (right), so EyeSkinned needs at least two
        // material slots.
        SkinnedEyeR = new Material(UnlitShaderEyes);
        SkinnedEyeL = new Material(UnlitShaderEyes);
        Material[] MaterialesOjos = EyeSkinned.sharedMaterials;
        MaterialesOjos[0] = SkinnedEyeL;
        MaterialesOjos[1] = SkinnedEyeR;
        EyeSkinned.materials = MaterialesOjos;
        //BODY
        GuardaM = new Material(UnlitShader);
        GuardaM.mainTexture = BodyTexture;
        RutaBody.material = GuardaM;

        // Pants are handled before shirts because the shirt loop reads TienePantalones to pick its
        // mask. If the index matches no entry, every item is destroyed and TienePantalones keeps
        // its old value.
        for(int i = 0; i < Pantalones.Count; i++)
        {
            if(ContadorPantsMujer != i)
            {
                Destroy(Pantalones[i].Item);
            }
            else
            {
                Pantalones[i].Item.SetActive(true);
                TienePantalones = Pantalones[i].EsPantalon;
            }
        }
        // Same keep-one pattern as pants: the matching entry is activated and every other entry is
        // destroyed. An out-of-range index leaves none.
        for (int i = 0; i < TipoOjos.Count; i++)
        {
            if (ContadorTipoOjosMujer != i)
            {
                Destroy(TipoOjos[i]);
            }
            else
            {
                TipoOjos[i].SetActive(true);
            }
        }

        for (int i = 0; i < Colas.Count; i++)
        {
            if (ContadorColaMujer != i)
            {
                Destroy(Colas[i]);
            }
            else
            {
                Colas[i].SetActive(true);
            }
        }

        for (int i = 0; i < Cuernos.Count; i++)
        {
            if (ContadorCuernoMujer != i)
            {
                Destroy(Cuernos[i]);
            }
            else
            {
                Cuernos[i].SetActive(true);
            }
        }
        for (int i = 0; i < Cabellos.Count; i++)
        {
            if (ContadorCabelloMujer != i)
            {
                Destroy(Cabellos[i]);
            }
            else
            {
                Cabellos[i].SetActive(true);
            }
        }


        //CAMIZETAS
        for (int i = 0; i < Camisas.Count; i++)
        {
            if(ContadorCamisaMujer != i)
            {
                Destroy(Camisas[i].Item);
            }
            else
            {
                if (!TienePantalones)
                {
                    //Damos textura a la energia dependiendo de si tiene pantalon o no
                    GuardaM.SetTexture("_AlphaTex", Camisas[i].MaskConFalda);
                }
                else
                {
                    GuardaM.SetTexture("_AlphaTex", Camisas[i].MaskConPantalon);
                }
                Camisas[i].Item.SetActive(true);
            }
        }


        //OJOS
        if (ContadorEyesMujer >= 0 && ContadorEyesMujer < EyesOjos.Count)
        {
            EyeSkinned.materials[0].mainTexture = EyesOjos[ContadorEyesMujer].EyeL;
            EyeSkinned.materials[1].mainTexture = EyesOjos[ContadorEyesMujer].EyeR;
            SkinnedEyeL.mainTexture = EyesOjos[ContadorEyesMujer].EyeL;
            SkinnedEyeR.mainTexture = EyesOjos[ContadorEyesMujer].EyeR;
        }
    }
#region CACHE
    // Start is called before the first frame update
    void Start()
    {
        // Offline path. PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows
        // index 0 in every list.
        if(PV == null)
        {
            ContadorCamisaMujer = PlayerPrefs.GetInt("ContadorCamisaMujer");
            ContadorCabelloMujer = PlayerPrefs.GetInt("ContadorCabelloMujer");
            ContadorEyesMujer = PlayerPrefs.GetInt("ContadorEyesMujer");
            ContadorPantsMujer = PlayerPrefs.GetInt("ContadorPantsMujer");
            ContadorColaMujer = PlayerPrefs.GetInt("ContadorColaMujer");
            ContadorCuernoMujer = PlayerPrefs.GetInt("ContadorCuernoMujer");
            ContadorTipoOjosMujer = PlayerPrefs.GetInt("ContadorTipoOjosMujer");

            //BODY
            GuardaM = new Material(UnlitShader);
            GuardaM.mainTexture = BodyTexture;
            RutaBody.material = GuardaM;
            // The saved indices are used without range checks, so each must be valid for its list.
            Cuernos[ContadorCuernoMujer].SetActive(true);
            TipoOjos[ContadorTipoOjosMujer].SetActive(true);
            Cabellos[ContadorCabelloMujer].SetActive(true);
            Colas[ContadorColaMujer].SetActive(true);
            Pantalones[ContadorPantsMujer].Item.SetActive(true);
            // TienePantalones must be set before the shirt mask below is chosen.
            TienePantalones = Pantalones[ContadorPantsMujer].EsPantalon;

            // Same two-slot eye material setup as in the RPC.
            SkinnedEyeR = new Material(UnlitShaderEyes);
            SkinnedEyeL = new Material(UnlitShaderEyes);
            Material[] MaterialesOjos = EyeSkinned.sharedMaterials;
            MaterialesOjos[0] = SkinnedEyeL;
            MaterialesOjos[1] = SkinnedEyeR;
            EyeSkinned.materials = MaterialesOjos;

            EyeSkinned.materials[0].mainTexture = EyesOjos[ContadorEyesMujer].EyeL;
            EyeSkinned.materials[1].mainTexture = EyesOjos[ContadorEyesMujer].EyeR;
            SkinnedEyeL.mainTexture = EyesOjos[ContadorEyesMujer].EyeL;
            SkinnedEyeR.mainTexture = EyesOjos[ContadorEyesMujer].EyeR;
            if (!TienePantalones)
            {
                //Damos textura a la energia dependiendo de si tiene pantalon o no
                GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConFalda);
            }
            else
            {
                GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConPantalon);
            }

            Camisas[ContadorCamisaMujer].Item.SetActive(true);
        }
        else
        {
            // Only the owner sends. Other clients do nothing here and build this character when
            // the buffered RPC arrives, including clients that join later.
            if (PV.isMine)
            {
                // The field order here must match the parse order in AjustarCacheRpc.
                string Packet = PlayerPrefs.GetInt("ContadorCamisaMujer") + "-" + PlayerPrefs.GetInt("ContadorCabelloMujer") + "-" + PlayerPrefs.GetInt("ContadorEyesMujer") + "-" + PlayerPrefs.GetInt("ContadorPantsMujer") + "-" + PlayerPrefs.GetInt("ContadorColaMujer") + "-" + PlayerPrefs.GetInt("ContadorCuernoMujer") + "-" + PlayerPrefs.GetInt("ContadorTipoOjosMujer");
                PV.RPC("AjustarCacheRpc", PhotonTargets.AllBufferedViaServer, Packet);
            }
        }
    }
#endregion

#region PANTALONES

    /// <summary>
    /// Looks forward from the current index for the next unlocked entry, e.g. at 1 with entry 2
    /// locked and entry 3 unlocked it moves to 3. If none is found the index stays put and the same
    /// item is shown again.
    /// </summary>
    public void SiguientePants()
    {
        int LastPos = ContadorPantsMujer;
        for (int i = LastPos + 1; i < Pantalones.Count; i++)
        {
            if (Pantalones[i].Desbloqueado)
            {
                Debug.Log(i);
                ContadorPantsMujer = i;
                break;
            }
        }
        // Hides every entry so that only the chosen one is shown after the next line.
        for(int i = 0; i < Pantalones.Count; i++)
        {
            Pantalones[i].Item.SetActive(false);
        }
        Pantalones[ContadorPantsMujer].Item.SetActive(true);
        TienePantalones = Pantalones[ContadorPantsMujer].EsPantalon;

        // Changing between pants and skirt changes which mask of the current shirt the body needs.
        if (!TienePantalones)
        {
            //Damos textura a la energia dependiendo de si tiene pantalon o no
            GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConFalda);
        }
        else
        {
            GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConPantalon);
        }

        PlayerPrefs.SetInt("ContadorPantsMujer", ContadorPantsMujer);
    }
    /// <summary>
    /// Mirror of SiguientePants: looks backward for the previous unlocked entry. At index 0 or with
    /// no unlocked entry before it, the index does not change.
    /// </summary>
    public void AnteriorPants()
    {
        int LastPos = ContadorPantsMujer;
        for (int i = LastPos - 1; i >= 0; i--)
        {
            if (Pantalones[i].Desbloqueado)
            {
                Debug.Log(i);
                ContadorPantsMujer = i;
                break;
            }
        }

        for (int i = 0; i < Pantalones.Count; i++)
        {
            Pantalones[i].Item.SetActive(false);
        }
        Pantalones[ContadorPantsMujer].Item.SetActive(true);
        TienePantalones = Pantalones[ContadorPantsMujer].EsPantalon;

        if (!TienePantalones)
        {
            //Damos textura a la energia dependiendo de si tiene pantalon o no
            GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConFalda);
        }
        else
        {
            GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConPantalon);
        }

        PlayerPrefs.SetInt("ContadorPantsMujer", ContadorPantsMujer);
    }

#endregion

#region Eyes
    /// <summary>
    /// Steps back one eye style and clamps at 0. Lock flags are not checked. Only the renderer's
    /// materials are retextured; SkinnedEyeL and SkinnedEyeR are not changed here.
    /// </summary>
    public void AnteriorEyes()
    {
        ContadorEyesMujer--;
        if (ContadorEyesMujer < 0)
        {
            ContadorEyesMujer = 0;
        }


        EyeSkinned.materials[0].mainTexture = EyesOjos[ContadorEyesMujer].EyeL;
        EyeSkinned.materials[1].mainTexture = EyesOjos[ContadorEyesMujer].EyeR;
        PlayerPrefs.SetInt("ContadorEyesMujer", ContadorEyesMujer);
    }

    public void SiguienteEyes()
    {
        ContadorEyesMujer++;
        // Clamps at the last index: with 4 entries, stepping from 3 gives 4, which is set back to
        // 3.
        if (ContadorEyesMujer >= EyesOjos.Count - 1)
        {
            ContadorEyesMujer = EyesOjos.Count - 1;
        }


        EyeSkinned.materials[0].mainTexture = EyesOjos[ContadorEyesMujer].EyeL;
        EyeSkinned.materials[1].mainTexture = EyesOjos[ContadorEyesMujer].EyeR;
        PlayerPrefs.SetInt("ContadorEyesMujer", ContadorEyesMujer);
    }

#endregion

#region CAMISA

    /// <summary>
    /// Moves to the next unlocked shirt, or stays if there is none. It then hides all shirts,
    /// applies the mask that matches the current lower garment and shows the chosen shirt.
    /// </summary>
    public void SiguienteCamisa()
    {
        int LastPos = ContadorCamisaMujer;
        for (int i = LastPos + 1; i < Camisas.Count; i++)
        {
            if(Camisas[i].Desbloqueado)
            {
                Debug.Log(i);
                ContadorCamisaMujer = i;
                break;
            }
        }

        for (int i = 0; i < Camisas.Count; i++)
        {
            Camisas[i].Item.SetActive(false);
        }

        // Re-reads the lower garment here so the mask choice does not rely on a stale flag.
        TienePantalones = Pantalones[ContadorPantsMujer].EsPantalon;

        if (!TienePantalones)
        {
            //Damos textura a la energia dependiendo de si tiene pantalon o no
            GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConFalda);
        }
        else
        {
            GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConPantalon);
        }

        Camisas[ContadorCamisaMujer].Item.SetActive(true);



        PlayerPrefs.SetInt("ContadorCamisaMujer", ContadorCamisaMujer);
    }
    /// <summary>
    /// Backward counterpart of SiguienteCamisa, with the same lock check and mask handling.
    /// </summary>
    public void AnteriorCamisa()
    {
        int LastPos = ContadorCamisaMujer;
        for (int i = LastPos - 1; i >= 0; i--)
        {
            if (Camisas[i].Desbloqueado)
            {
                Debug.Log(i);
                ContadorCamisaMujer = i;
                break;
            }
        }

        for (int i = 0; i < Camisas.Count; i++)
        {
            Camisas[i].Item.SetActive(false);
        }

        TienePantalones = Pantalones[ContadorPantsMujer].EsPantalon;

        if (!TienePantalones)
        {
            //Damos textura a la energia dependiendo de si tiene pantalon o no
            GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConFalda);
        }
        else
        {
            GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisaMujer].MaskConPantalon);
        }

        Camisas[ContadorCamisaMujer].Item.SetActive(true);
        PlayerPrefs.SetInt("ContadorCamisaMujer", ContadorCamisaMujer);
    }

    /// <summary>
    /// Saves "Personaje" as "0-30", then looks up the loader object by its scene name to set a
    /// loading style and switch to the "lobby" scene. Each Find call fails if that object is
    /// absent.
    /// </summary>
    public void Seleccionar()
    {
        PlayerPrefs.SetString("Personaje", 0 + "-" + 30);
        GameObject.Find("Looader Manager(Clone)").GetComponent<LO_SelectStyle>().SetStyle("Stock_Style_Virtual");
        GameObject.Find("Looader Manager(Clone)").GetComponent<LO_LoadScene>().ChangeToScene("lobby");

    }
#endregion


#region Cabello
    /// <summary>
    /// Hair steps forward one entry with no lock check, clamped to the last index. It then shows
    /// only that entry and saves it.
    /// </summary>
    public void SiguienteCabello()
    {
        ContadorCabelloMujer++;
        if (ContadorCabelloMujer >= Cabellos.Count - 1)
        {
            ContadorCabelloMujer = Cabellos.Count - 1;
        }
        for (int i = 0; i < Cabellos.Count; i++)
        {
            Cabellos[i].SetActive(false);
        }
        Cabellos[ContadorCabelloMujer].SetActive(true);
        PlayerPrefs.SetInt("ContadorCabelloMujer", ContadorCabelloMujer);
    }
    /// <summary>
    /// Steps back one hair entry, clamped at 0, then shows only that entry and saves it.
    /// </summary>
    public void AnteriorCabello()
    {
        ContadorCabelloMujer--;
        if (ContadorCabelloMujer < 0)
        {
            ContadorCabelloMujer = 0;
        }

        for (int i = 0; i < Cabellos.Count; i++)
        {
            Cabellos[i].SetActive(false);
        }
        Cabellos[ContadorCabelloMujer].SetActive(true);
        PlayerPrefs.SetInt("ContadorCabelloMujer", ContadorCabelloMujer);
    }
#endregion
#region Cola
    /// <summary>
    /// Tail stepping works like hair: forward one entry, clamped to the last index, with no lock
    /// check.
    /// </summary>
    public void SiguienteCola()
    {
        ContadorColaMujer++;
        if (ContadorColaMujer >= Colas.Count - 1)
        {
            ContadorColaMujer = Colas.Count - 1;
        }
        for (int i = 0; i < Colas.Count; i++)
        {
            Colas[i].SetActive(false);
        }
        Colas[ContadorColaMujer].SetActive(true);
        PlayerPrefs.SetInt("ContadorColaMujer", ContadorColaMujer);
    }
    /// <summary>
    /// Steps back one tail entry, clamped at 0.
    /// </summary>
    public void AnteriorCola()
    {
        ContadorColaMujer--;
        if (ContadorColaMujer < 0)
        {
            ContadorColaMujer = 0;
        }

        for (int i = 0; i < Colas.Count; i++)
        {
            Colas[i].SetActive(false);
        }
        Colas[ContadorColaMujer].SetActive(true);
        PlayerPrefs.SetInt("ContadorColaMujer", ContadorColaMujer);
    }
#endregion
#region Cuernos
    /// <summary>
    /// Horn stepping follows the same clamp, show-one, save pattern as hair and tail.
    /// </summary>
    public void SiguienteCuerno()
    {
        ContadorCuernoMujer++;
        if (ContadorCuernoMujer >= Cuernos.Count - 1)
        {
            ContadorCuernoMujer = Cuernos.Count - 1;
        }
        for (int i = 0; i < Cuernos.Count; i++)
        {
            Cuernos[i].SetActive(false);
        }
        Cuernos[ContadorCuernoMujer].SetActive(true);
        PlayerPrefs.SetInt("ContadorCuernoMujer", ContadorCuernoMujer);
    }
    /// <summary>
    /// Steps back one horn entry, clamped at 0.
    /// </summary>
    public void AnteriorCuerno()
    {

        ContadorCuernoMujer--;
        if (ContadorCuernoMujer < 0)
        {
            ContadorCuernoMujer = 0;
        }
        for (int i = 0; i < Cuernos.Count; i++)
        {
            Cuernos[i].SetActive(false);
        }
        Cuernos[ContadorCuernoMujer].SetActive(true);
        PlayerPrefs.SetInt("ContadorCuernoMujer", ContadorCuernoMujer);
    }
#endregion

#region TipoOjos
    /// <summary>
    /// Eye-shape objects step forward one entry and clamp at the last index. This is separate from
    /// the eye textures in EyesOjos.
    /// </summary>
    public void SiguienteTipoOjos()
    {
        ContadorTipoOjosMujer++;
        if (ContadorTipoOjosMujer >= TipoOjos.Count - 1)
        {
            ContadorTipoOjosMujer = TipoOjos.Count - 1;
        }
        for (int i = 0; i < TipoOjos.Count; i++)
        {
            TipoOjos[i].SetActive(false);
        }
        TipoOjos[ContadorTipoOjosMujer].SetActive(true);
        PlayerPrefs.SetInt("ContadorTipoOjosMujer", ContadorTipoOjosMujer);
    }
    /// <summary>
    /// Steps back one eye-shape entry, clamped at 0, then shows only it and saves the index.
    /// </summary>
    public void AnteriorTipoOjos()
    {
        ContadorTipoOjosMujer--;
        if (ContadorTipoOjosMujer < 0)
        {
            ContadorTipoOjosMujer = 0;
        }

        for (int i = 0; i < TipoOjos.Count; i++)
        {
            TipoOjos[i].SetActive(false);
        }
        TipoOjos[ContadorTipoOjosMujer].SetActive(true);
        PlayerPrefs.SetInt("ContadorTipoOjosMujer", ContadorTipoOjosMujer);
    }
    #endregion
}
