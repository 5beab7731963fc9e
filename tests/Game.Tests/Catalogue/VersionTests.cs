using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Catalogue
{
    // The version label and update prompt; the server's version number is a file (file://).
    public class VersionTests : EngineTest
    {
        static GameObject Hidden(string name) { var g = new GameObject(name); g.SetActive(false); return g; }

        static VirtualDroidIcono Label(bool edition2, string reply)
        {
            string file = Path.Combine(Application.persistentDataPath, "version.txt");
            if (reply != null) File.WriteAllText(file, reply);
            return Lay<VirtualDroidIcono>(v =>
            {
                Host.Set(Host.Set(Host.Set(v, "UrlAct", "file://" + file), "UrlGooglePlayV1", "market://v1"), "UrlGooglePlayV2", "market://v2");
                Host.Set(v, "VentanaActualizar", Hidden("Actualizar"));
                v.VirtualDroidEs2 = edition2;
                v.Version = "1.2";
                v.VersionEntera = 12;
                v.VirtualDroid1 = new[] { new GameObject("v1") };
                v.VirtualDroid2 = new[] { Hidden("v2") };
                v.Versiones = new[] { new GameObject("label").AddComponent<Text>() };
            });
        }

        // Whether the update window opens within a second (the request reads a local file).
        static bool Prompted(VirtualDroidIcono v) => Wait.Until(() => Host.Get<GameObject>(v, "VentanaActualizar").activeSelf, 1000);

        // J121: the label carries the version, the edition's objects show, a newer server version opens the update
        // window and Actualizar opens the edition's store page.
        [Fact]
        public void NewerServerVersionOpensTheUpdateWindow()
        {
            var v = Label(true, "13");
            Host.Frame();
            Assert.Equal("SOUL CASTRY V-1.2", v.Versiones[0].text);
            Assert.True(v.VirtualDroid2[0].activeSelf);
            Assert.False(v.VirtualDroid1[0].activeSelf);
            Assert.True(Prompted(v));
            v.Actualizar();
            Assert.Equal(new[] { "market://v2" }, Host.OpenedUrls);
        }

        // An equal version, or a request that fails, opens nothing.
        [Theory]
        [InlineData("12")]
        [InlineData(null)]
        public void NoPromptWithoutANewerVersion(string reply)
        {
            Assert.False(Prompted(Label(false, reply)));
        }
    }
}
