using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using MaterialUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Menu;
using Xunit;

// The skin catalogue as "menu2" lays it: a scroll list spawned from a cell template, the travel window, the
// "CHAT" object and the loader manager. Downloads are files (file://).
public class CatalogueTests : MenuTest
{
    readonly RectMenu m_Menu;
    readonly GameObject m_Viajar;
    readonly GameObject m_Chat;
    Example_CustomCellData m_Data;

    public CatalogueTests()
    {
        Object.DontDestroyOnLoad(Canvas);
        Host.Scenes.AddRange(new[] { "menu2", "lobby", "world" });
        Boot.RegisterPrefabs("Stock_Style_Virtual");
        Host.LoadScene("menu2");
        Host.Frame();
        Object.Instantiate(Boot.LoaderManager);
        m_Chat = new GameObject("CHAT", typeof(CachePersonaje), typeof(publicidad));
        m_Viajar = new GameObject("ViajarVentana");
        m_Viajar.SetActive(false);
        m_Menu = Menu<RectMenu>("Catalogue", 160, 300);
        var scroll = Host.AddComponent<ScrollMenuRect>(Ui("View", m_Menu.transform, 160, 300));
        scroll.content = Ui("Content", scroll.transform).GetComponent<RectTransform>();
        m_Menu.scrollRect = scroll;
        m_Menu.isScroll = true;
        m_Menu.menuMode = IMenuNeat.EMenuMode.Spawn;
        m_Menu.operaDirection = IMenuNeat.ELayoutMode.Vertical;
        Host.Lay(() =>
        {
            m_Data = new GameObject("Catalogue").AddComponent<Example_CustomCellData>();
            m_Data.menu = m_Menu;
            Set(m_Data, "UrlContenido", Url("list.txt"));
            Set(m_Data, "ViajarVentana", m_Viajar);
            var cell = Ui("Cell", scroll.content).AddComponent<Example_CustomCell>();
            foreach (var f in new[] { "BotonFavorito", "ImagenMostrar" }) Set(cell, f, Ui(f, cell.transform).AddComponent<Image>());
            foreach (var f in new[] { "NombreT", "CreadorT" }) Set(cell, f, Ui(f, cell.transform).AddComponent<Text>());
            Set(cell, "Padre", m_Data);
            m_Menu.cellOriginal = cell;
        });
        m_Menu.gameObject.SetActive(true);
    }

    static string Url(string file) => "file://" + Path.Combine(Application.persistentDataPath, file);

    static void Serve(string file, string text) => File.WriteAllText(Path.Combine(Application.persistentDataPath, file), text);

    static T Field<T>(object o, string name) => Host.Get<T>(o, name);

    Example_CustomCell[] Cells() => m_Menu.allCells.Where(c => c.gameObject.activeSelf).Cast<Example_CustomCell>()
        .OrderByDescending(c => c.GetComponent<RectTransform>().anchoredPosition.y).ToArray();

    string[] Shown() => Cells().Select(c => Field<Text>(c, "NombreT").text).ToArray();

    Example_CustomCell Cell(string name) => Cells().Single(c => Field<Text>(c, "NombreT").text == name);

    static bool Downloaded() => Wait.Until(() => Object.FindObjectOfType<DialogProgress>() == null);

    // J20: the downloaded list becomes cells (newest first), stored favourites are marked, a new favourite is saved
    // and the favourites view shows only them; a pick shows the loaded rewarded ad and its reward saves the pick;
    // with the next ad still loading a pick is saved at once; Viajar goes on to the lobby.
    [Fact]
    public void ListFavouritesAndPickThroughTheRewardedAd()
    {
        Host.AdUnits["YOUR_AD_UNIT_ID"] = new Reward { Type = "skin", Amount = 1 };
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "ana.png"), new Texture2D(4, 2).EncodeToPNG());
        Serve("list.txt", $"Ana|Bo|{Url("ana.png")}|dl-ana$Cy|Di||dl-cy$Ed|Fe||dl-ed");
        PlayerPrefs.SetString("VroidListadoFavoritos", "1");

        m_Data.IniciarCargaSkin();
        Assert.Equal("Downloading List!", Object.FindObjectOfType<DialogProgress>().bodyText);
        Assert.True(Downloaded());
        Assert.Equal(new[] { "Ed", "Cy", "Ana" }, Shown());
        Assert.Equal("Created by: Bo", Field<Text>(Cell("Ana"), "CreadorT").text);
        Assert.Equal(Color.red, Field<Image>(Cell("Cy"), "BotonFavorito").color);
        Assert.Equal(Color.black, Field<Image>(Cell("Ana"), "BotonFavorito").color);
        Assert.True(Wait.Until(() => Field<Image>(Cell("Ana"), "ImagenMostrar").sprite != null));
        Assert.Equal(4, Field<Image>(Cell("Ana"), "ImagenMostrar").sprite.texture.width);

        Cell("Ana").AgregarFavorito();
        Assert.Equal("1|0", PlayerPrefs.GetString("VroidListadoFavoritos"));
        m_Data.CargarPersonajesFavoritos();
        Host.Frame();
        Assert.Equal(new[] { "Ana", "Cy" }, Shown());

        Cell("Cy").CopiarLink();
        Assert.Equal(("0-33", "dl-cy"), (PlayerPrefs.GetString("Personaje"), PlayerPrefs.GetString("UrlPerso")));
        Assert.True(m_Chat.GetComponent<publicidad>().RepetidorPublicidad);
        Assert.True(m_Viajar.activeSelf);

        m_Chat.GetComponent<publicidad>().RepetidorPublicidad = false;
        Cell("Ana").CopiarLink();
        Assert.Equal("dl-ana", PlayerPrefs.GetString("UrlPerso"));
        Assert.False(m_Chat.GetComponent<publicidad>().RepetidorPublicidad);

        m_Data.Viajar();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "lobby", 60));
    }

    // Shown again, a cell reloads its image and destroys the sprite and texture it showed before.
    [Fact]
    public void AReloadedImageReplacesTheOldOne()
    {
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "ana.png"), new Texture2D(4, 2).EncodeToPNG());
        Serve("list.txt", $"Ana|Bo|{Url("ana.png")}|dl-ana");
        m_Data.IniciarCargaSkin();
        Assert.True(Downloaded());
        Image Imagen() => Field<Image>(Cell("Ana"), "ImagenMostrar");
        Assert.True(Wait.Until(() => Imagen().sprite != null));
        var antes = Imagen().sprite;
        var textura = antes.texture;
        m_Data.CargarPersonajesNormal();
        Assert.True(Wait.Until(() => Imagen().sprite != null));
        Host.Frame();
        Assert.True(antes == null && textura == null);
    }

    // A failed download hides the progress and shows the alert; its Retry shows a toast and downloads again.
    [Fact]
    public void FailedDownloadRetriesFromTheAlert()
    {
        m_Data.IniciarCargaSkin();
        Assert.True(Downloaded());
        var alert = Object.FindObjectOfType<DialogAlert>();
        Assert.Equal(("ERROR", "Retry"), (alert.bodyText, alert.buttonText));
        Assert.Empty(Shown());

        Serve("list.txt", "Ana|Bo||dl-ana");
        alert.AffirmativeButtonClicked();
        Assert.Equal("Retry", GameObject.Find("Toast").GetComponent<Text>().text);
        Assert.True(Downloaded());
        Assert.Equal(new[] { "Ana" }, Shown());
        Assert.True(Object.FindObjectOfType<DialogAlert>() == null);
    }

    // Reloaded, "menu2" lays a new catalogue: its pick is rewarded once, not also by the catalogue the reload destroyed.
    [Fact]
    public void AfterAReloadOnlyTheNewCatalogueTakesTheReward()
    {
        Host.AdUnits["YOUR_AD_UNIT_ID"] = new Reward { Type = "skin", Amount = 1 };
        Host.LoadScene("menu2");
        Host.Frame();
        new GameObject("CHAT", typeof(CachePersonaje), typeof(publicidad));
        Example_CustomCellData data = null;
        Host.Lay(() => { data = new GameObject("Catalogue").AddComponent<Example_CustomCellData>(); Set(data, "ViajarVentana", new GameObject("ViajarVentana")); });
        Assert.True(Host.RunUntil(RewardBasedVideoAd.Instance.IsLoaded));
        data.CopiarUrl("dl-ana");
        Assert.Single(Host.Log, l => l.StartsWith("HandleRewardBasedVideoRewarded"));
    }

    // Outside "menu2" a pick skips the ad, makes "CHAT" load the new character, and Viajar reloads the scene.
    [Fact]
    public void PickOutsideMenu2ReloadsTheCharacter()
    {
        Host.AdUnits["YOUR_AD_UNIT_ID"] = new Reward { Type = "skin", Amount = 1 };
        Serve("list.txt", "Ana|Bo||dl-ana");
        m_Data.IniciarCargaSkin();
        Assert.True(Downloaded());
        foreach (var o in new Object[] { Canvas, m_Data, m_Chat, m_Viajar }) Object.DontDestroyOnLoad(o);
        Host.LoadScene("world");
        Host.Frame();
        var cache = m_Chat.GetComponent<CachePersonaje>();
        cache.Cargo = true;
        cache.CachePersonajeb = new byte[] { 1 };

        Cell("Ana").CopiarLink();
        Assert.Equal(("0-33", "dl-ana", "si"), (PlayerPrefs.GetString("Personaje"), PlayerPrefs.GetString("UrlPerso"), PlayerPrefs.GetString("CargarPersonaje")));
        Assert.False(cache.Cargo);
        Assert.Null(cache.CachePersonajeb);
        Assert.False(m_Chat.GetComponent<publicidad>().RepetidorPublicidad);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());

        bool reloaded = false;
        Host.SceneLoaded += name => reloaded = name == "world";
        m_Data.Viajar();
        Assert.True(Host.RunUntil(() => reloaded, 60));
    }
}
