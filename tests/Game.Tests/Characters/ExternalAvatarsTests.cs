using System.IO;
using Game.Tests.World;
using UnityEngine;
using VRM.Samples;
using Xunit;

namespace Game.Tests.Characters
{
    public class ExternalAvatarsTests : WorldTest
    {
        static string Vrm(string file)
        {
            string path = Path.Combine(Application.persistentDataPath, file);
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            return "file://" + path;
        }

        /// <summary>Juan picks the avatar at <paramref name="mine"/> in the "menu2" catalogue and goes into "Playa", where Ana's
        /// copy of her avatar gets her URL <paramref name="hers"/>, as her client hands it on: both loaders.</summary>
        static (VRMRuntimeLoader mine, VRMRuntimeLoader hers) InPlaya(string mine, string hers)
        {
            LogIn("Juan");
            var viajar = new GameObject("ViajarVentana");
            viajar.SetActive(false);
            Lay<Example_CustomCellData>(d => Host.Set(d, "ViajarVentana", viajar)).CopiarUrl(mine);
            var m = MapLayout("Playa");
            Lay<LoadLevel>().LoadLev("Playa");
            Assert.True(Host.RunUntil(() => m.Spawner?.EsteJugador != null));
            var ana = PhotonNetwork.InstantiateAs(PhotonNetwork.AddPlayer("Ana"), "Chico", Vector3.zero, Quaternion.identity);
            PhotonNetwork.RpcFromOther(ana.GetComponent<PhotonView>(), "RecibirUrl", PhotonTargets.OthersBuffered, hers);
            return (m.Spawner.EsteJugador.GetComponent<VRMRuntimeLoader>(), ana.GetComponent<VRMRuntimeLoader>());
        }

        // The download itself takes real time, with no game time passing.
        static void Loaded(VRMRuntimeLoader l)
        {
            Assert.True(l.YaCargo || Wait.Until(() => l.YaCargo, 20000, 0));
        }

        [Fact] // J83
        public void TheAvatarPickedInMenu2LoadsFirstThenTheOtherPlayers()
        {
            var (mine, hers) = InPlaya(Vrm("yo.vrm"), Vrm("ana.vrm"));
            Assert.True(Host.RunUntil(() => mine.Descargando, 20, 0.5f));
            Assert.False(hers.Descargando);
            Loaded(mine);
            var cache = GameObject.Find("CHAT").GetComponent<CachePersonaje>();
            Assert.True(cache.Cargo);
            Assert.Equal(new byte[] { 1, 2, 3 }, cache.CachePersonajeb);

            Assert.True(Host.RunUntil(() => hers.Descargando, 20, 0.5f));
            Loaded(hers);
            Assert.NotNull(hers.transform.Find("VRM"));
        }

        // Until the own avatar has loaded, the others wait; a failed download is tried again on the next round.
        [Fact]
        public void OthersWaitWhileTheOwnAvatarFails()
        {
            var (mine, hers) = InPlaya("file://" + Path.Combine(Application.persistentDataPath, "missing.vrm"), Vrm("ana.vrm"));
            for (int round = 0; round < 2; round++)
            {
                Assert.True(Host.RunUntil(() => mine.Descargando, 20, 0.5f));
                Wait.Until(() => !mine.Descargando, 20000, 0);
                Assert.False(mine.YaCargo || hers.Descargando || hers.YaCargo);
            }
        }
    }
}
