/*
 * Keeps the skin catalogue for the menu: it downloads a text list, parses it into ItemSkin
 * entries, marks the saved favourites and hands the entries to the IMenu. Favourites persist in
 * PlayerPrefs as IDs joined by '|', and each ID is the entry's index in Datos, so Datos must stay
 * in download order. Choosing a skin writes its URL and flags to PlayerPrefs and opens
 * ViajarVentana; in scene "menu2" this can wait until a rewarded video pays out. Viajar then loads
 * the next scene through the loader object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Menu;
using GoogleMobileAds.Api;

public class Example_CustomCellData : MonoBehaviour
{
    public IMenu menu;
    [SerializeField] string UrlContenido;
	private RewardBasedVideoAd rewardBasedVideo;
    [SerializeField] string UrlCorreoElectronico;
    [SerializeField] string urlcopy;

    [SerializeField] GameObject ViajarVentana;

    /// <summary>
    /// IDs of favourite entries joined by '|', for example "2|5", and empty when none are saved.
    /// </summary>
    public string Favoritos = string.Empty;

    /// <summary>
    /// Parsed entries, where each entry sits at the index equal to its Id; GuardarFavorito reads
    /// Datos[Id] directly.
    /// </summary>
    private List<ItemSkin> Datos = new List<ItemSkin>();

    public void IrACorreo ()
    {
        Application.OpenURL("mailto:" + UrlCorreoElectronico);
    }

	/// <summary>
	/// Subscribes each ad event to this object's handlers and then starts loading the first video.
	/// </summary>
	void Awake () {
		
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		this.RequestRewardBasedVideo();
	}

	// El anuncio es único y sobrevive a la escena: se quitan los manejadores al destruirse.
	void OnDestroy () {
		rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
	}

	private void RequestRewardBasedVideo()
	{
		string adUnitId = "YOUR_AD_UNIT_ID";
		AdRequest request = new AdRequest.Builder().Build();

		rewardBasedVideo.LoadAd(request, adUnitId);
	}

	public void IniciarCargaSkin()
    {
        StartCoroutine(CargarAparienciasCou());
    }

    void CargarFavoritos()
    {
        Favoritos = PlayerPrefs.GetString("VroidListadoFavoritos");
    }

    /// <summary>
    /// Id is added only if no '|'-separated piece already equals it, and the matching entry in
    /// Datos is flagged too. For example, "2|5" with Id 7 becomes "2|5|7", with Id 5 it stays
    /// "2|5", and an empty list becomes "7". The list is written back to PlayerPrefs in every case.
    /// </summary>
    public void GuardarFavorito(Int32 Id)
    {
        string[] sp;

        sp = Favoritos.Split('|');

        bool repetido = false;

        foreach (string sd in sp)
        {
            if (sd == Id.ToString())
            {
                repetido = true;
            }
        }

        if (!repetido)
        {
            Datos[Id].Favorito = true;
            if (Favoritos == string.Empty)
            {
                Favoritos = Id.ToString();
            }
            else
            {
                Favoritos = Favoritos + "|" +Id.ToString();
            }
            
        }

        PlayerPrefs.SetString("VroidListadoFavoritos", Favoritos);
    }

    /// <summary>
    /// The list is reversed only while the menu builds its cells, so the cells are built from the
    /// last entry to the first. It is then reversed back so that Datos[Id] still finds each entry.
    /// </summary>
    public void CargarPersonajesNormal ()
    {
        Datos.Reverse();
        menu.CreateCells(Datos);
        menu.ResetToFirstOption();
        Datos.Reverse();
    }

    /// <summary>
    /// With no favourites the menu is not rebuilt and keeps its current cells, but it is still
    /// reset to the first option.
    /// </summary>
    public void CargarPersonajesFavoritos()
    {
        List<ItemSkin> SoloFav = new List<ItemSkin>();

        foreach (ItemSkin it in Datos)
        {
            if(it.Favorito)
            {
                SoloFav.Add(it);
            }
        }

        if (SoloFav.Count != 0)
        {
            menu.CreateCells(SoloFav);
        }

        menu.ResetToFirstOption();
    }

    /// <summary>
    /// The response holds records separated by '$', and each record has four '|' fields: name,
    /// creator, image URL and download URL. Favourites are reloaded first so that each record whose
    /// index is in the list starts marked; with Favoritos "0|3", records 0 and 3 get Favorito true.
    /// A failed request hides the progress dialog and shows an alert whose button runs this
    /// coroutine again.
    /// </summary>
    IEnumerator CargarAparienciasCou ()
    {
        MaterialUI.DialogProgress DialogoCarga = MaterialUI.DialogManager.ShowProgressLinear("Downloading List!", "Loading", MaterialUI.MaterialIconHelper.GetIcon(MaterialUI.MaterialIconEnum.HOURGLASS_EMPTY), false);
        CargarFavoritos();
        Datos.Clear();
        Datos = new List<ItemSkin>();
        WWW www = new WWW(UrlContenido);
        yield return www;
        if (www.error == null)
        {
            string[] DatosIntanciar = www.text.Split('$');

            string[] SopDatos = Favoritos.Split('|');

            for (int i = 0; i < DatosIntanciar.Length; i++)
            {
                ItemSkin cont = new ItemSkin();
                string[] indidiv = DatosIntanciar[i].Split('|');
                cont.Nombre = indidiv[0];
                cont.Creador = "Created by: " + indidiv[1];
                cont.UrlImagen = indidiv[2];
                cont.UrlDescarga = indidiv[3];
                cont.Id = i;

                for (int a = 0; a < SopDatos.Length; a++)
                {
                    if (SopDatos[a] == i.ToString())
                    {
                        cont.Favorito = true;
                    }
                }

                Datos.Add(cont);
            }

            CargarPersonajesNormal();

            DialogoCarga.Hide();

        }
        else
        {
            DialogoCarga.Hide();

            MaterialUI.DialogManager.ShowAlert("ERROR", () =>
            {
                MaterialUI.ToastManager.Show("Retry");
                StartCoroutine(CargarAparienciasCou());
            }, "Retry", "Retry", MaterialUI.MaterialIconHelper.GetRandomIcon());
        }
    }

    /// <summary>
    /// Stores the URL in urlcopy for the reward handler. In scene "menu2" with a loaded video, the
    /// video is shown and the next one requested, and the PlayerPrefs writes wait for
    /// HandleRewardBasedVideoRewarded; with no video loaded, they happen at once. In other scenes,
    /// the CachePersonaje on the CHAT object is also cleared before the window opens.
    /// </summary>
    public void CopiarUrl (string UrlRc)
    {
        urlcopy = UrlRc;

        if (Application.loadedLevelName == "menu2")
        {
            if (rewardBasedVideo != null)
            {
                if (rewardBasedVideo.IsLoaded())
                {
                    rewardBasedVideo.Show();
                    this.RequestRewardBasedVideo();
                }
                else
                {
                    PlayerPrefs.SetString("Personaje", "0-33");
                    PlayerPrefs.SetString("UrlPerso", UrlRc);
                    PlayerPrefs.SetString("CargarPersonaje", "si");
                    ViajarVentana.SetActive(true);
                }
            }
            else
            {
                PlayerPrefs.SetString("Personaje", "0-33");
                PlayerPrefs.SetString("UrlPerso", UrlRc);
                PlayerPrefs.SetString("CargarPersonaje", "si");
                ViajarVentana.SetActive(true);
            }
            
        }
        else
        {
            PlayerPrefs.SetString("Personaje", "0-33");
            PlayerPrefs.SetString("UrlPerso", UrlRc);
            PlayerPrefs.SetString("CargarPersonaje", "si");
            GameObject.Find("CHAT").GetComponent<CachePersonaje>().Cargo = false;
            GameObject.Find("CHAT").GetComponent<CachePersonaje>().CachePersonajeb = null;
            ViajarVentana.SetActive(true);
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(
			"HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
	}

    /// <summary>
    /// From "menu2" it goes to the lobby scene, and from any other scene it reloads the current
    /// one, both with the same loader style.
    /// </summary>
    public void Viajar ()
    {
        if (Application.loadedLevelName == "menu2")
        {
            GameObject.Find("Looader Manager(Clone)").GetComponent<LO_SelectStyle>().SetStyle("Stock_Style_Virtual");
            GameObject.Find("Looader Manager(Clone)").GetComponent<LO_LoadScene>().ChangeToScene("lobby");
        }
        else
        {
            GameObject.Find("Looader Manager(Clone)").GetComponent<LO_SelectStyle>().SetStyle("Stock_Style_Virtual");
            GameObject.Find("Looader Manager(Clone)").GetComponent<LO_LoadScene>().ChangeToScene(Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Writes the same keys as CopiarUrl, using the URL saved in urlcopy, then flags the publicidad
    /// component and opens the window.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		PlayerPrefs.SetString("Personaje", "0-33");
        PlayerPrefs.SetString("UrlPerso", urlcopy);
        PlayerPrefs.SetString("CargarPersonaje", "si");
        GameObject.Find("CHAT").GetComponent<publicidad>().RepetidorPublicidad = true;
        ViajarVentana.SetActive(true);

        string type = args.Type;
        double amount = args.Amount;
		print(
			"HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}
}
