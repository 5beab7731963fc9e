using System;
using System.IO;
using System.Threading;
using UnityEngine;
using VRM.Samples;
using Xunit;

namespace Game.Tests.Characters
{
    public class ExternalAvatarsTests : EngineTest
    {
        static VRMRuntimeLoader Loader(string name, string file)
        {
            var l = new GameObject(name).AddComponent<VRMRuntimeLoader>();
            if (file != null)
            {
                string path = Path.Combine(Application.persistentDataPath, file);
                File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
                l.UrlRc = "file://" + path;
            }
            return l;
        }

        // The download itself takes real time, with no game time passing.
        static void Loaded(VRMRuntimeLoader l)
        {
            Assert.True(l.YaCargo || Wait.Until(() => l.YaCargo, 20000, 0));
        }

        [Fact] // J83
        public void OwnAvatarLoadsFirstThenTheOthersOneAtATime()
        {
            PlayerPrefs.SetString("CargarPersonaje", "si");
            VRMRuntimeLoader a = null, yo = null, b = null, sinUrl = null;
            CachePersonaje cache = null;
            Host.Lay(() =>
            {
                cache = new GameObject("CHAT").AddComponent<CachePersonaje>();
                a = Loader("a", "a.vrm");
                yo = Loader("yo", "yo.vrm");
                PlayerPrefs.SetString("UrlPerso", yo.UrlRc);
                yo.UrlRc = "";
                yo.Jugador = true;
                b = Loader("b", "b.vrm");
                sinUrl = Loader("c", null);
                new GameObject("Cargador").AddComponent<CargarPersonajesExternos>();
            });

            Assert.True(Host.RunUntil(() => yo.Descargando, 20, 0.5f));
            Assert.False(a.Descargando || b.Descargando);
            Loaded(yo);
            Assert.True(cache.Cargo);
            Assert.Equal(new byte[] { 1, 2, 3 }, cache.CachePersonajeb);

            Assert.True(Host.RunUntil(() => a.Descargando, 20, 0.5f));
            Assert.False(b.Descargando);
            Loaded(a);
            Assert.True(Host.RunUntil(() => b.Descargando, 20, 0.5f));
            Loaded(b);
            Host.Frames(20, 0.5f);
            Assert.False(sinUrl.Descargando || sinUrl.YaCargo);
            Assert.NotNull(b.transform.Find("VRM"));
        }

        // Until the own avatar has loaded, the others wait; a failed download is tried again on the next round.
        [Fact]
        public void OthersWaitWhileTheOwnAvatarFails()
        {
            PlayerPrefs.SetString("CargarPersonaje", "si");
            VRMRuntimeLoader yo = null, a = null;
            Host.Lay(() =>
            {
                yo = Loader("yo", null);
                yo.Jugador = true;
                yo.UrlRc = "file://" + Path.Combine(Application.persistentDataPath, "missing.vrm");
                a = Loader("a", "a.vrm");
                new GameObject("Cargador").AddComponent<CargarPersonajesExternos>();
            });

            for (int round = 0; round < 2; round++)
            {
                Assert.True(Host.RunUntil(() => yo.Descargando, 20, 0.5f));
                Wait.Until(() => !yo.Descargando, 20000, 0);
                Assert.False(yo.YaCargo || a.Descargando || a.YaCargo);
            }
        }
    }
}
