/*
 * Tests level changes and teleports. LoadLevel with Disco disconnects from Photon and clears
 * "IrRoom" at once, then loads the level through the loading style prefab. TeleporSimple moves
 * only the local player's object to its exit. ViajarConTrigger leaves the room and loads its map.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    // J02 LoadLevel, J61 teleports and portals.
    public class LevelTests : WorldTest
    {
        [Fact]
        public void LoadLevelWithDiscoDisconnectsFirstThenLoadsTheLevel()
        {
            EnterNewRoom();
            Host.Scenes.Add("Bosque");
            // Registers the loading style prefab, with its progress bar, under the resource path
            // that the loading screen is built from.
            Host.RegisterResource("Loading Screens/Stock_Style_Virtual", Host.MakePrefab(() =>
            {
                var s = new GameObject("style", typeof(LO_LoadingScreen));
                s.GetComponent<LO_LoadingScreen>().progressBar = Part<Slider>("bar", s.transform);
                return s;
            }));
            // Stands in for the manager object that boot leaves behind, carrying LO_LoadScene and
            // LO_SelectStyle.
            Part<LO_LoadScene>("Looader Manager(Clone)").gameObject.AddComponent<LO_SelectStyle>();
            PlayerPrefs.SetString("IrRoom", "X");
            var button = Lay<LoadLevel>(l => Host.Set(l, "Disco", true));
            button.LoadLev("Bosque");
            // Both checks run straight after LoadLev, before any frame, so the disconnect and the
            // cleared key happen synchronously.
            Assert.Equal(ClientState.Disconnected, PhotonNetwork.connectionStateDetailed);
            Assert.Equal("", PlayerPrefs.GetString("IrRoom"));
            Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Bosque"));
        }

        [Fact]
        public void TeleportMovesOnlyTheOwnPlayerAndThePortalLoadsTheMap()
        {
            EnterNewRoom();
            Prefab("P", typeof(PhotonView));
            var mine = PhotonNetwork.Instantiate("P", Vector3.zero, Quaternion.identity, 0);
            // The second object is instantiated as belonging to another player, Ana.
            var other = PhotonNetwork.InstantiateAs(PhotonNetwork.AddPlayer("Ana"), "P", Vector3.zero, Quaternion.identity);
            // Each trigger is a child collider tagged "trigger" on the object that enters.
            Collider Trigger(GameObject owner) { var c = Part<BoxCollider>("trigger", owner.transform); c.tag = "trigger"; return c; }
            var exit = new GameObject("exit").transform; exit.position = new Vector3(0, 9, 0);
            var tp = Lay<TeleporSimple>(t => Host.Set(t, "RutaSalida", exit));
            // Ana's object enters first and is left where it was, and only the local object moves
            // to the exit at y 9.
            tp.SendMessage("OnTriggerEnter", Trigger(other));
            tp.SendMessage("OnTriggerEnter", Trigger(mine));
            Assert.Equal(new Vector3(0, 9, 0), mine.transform.position);
            Assert.Equal(Vector3.zero, other.transform.position);

            Host.Scenes.Add("Nieve");
            // MapaViajar names the scene that the portal loads.
            var portal = Lay<ViajarConTrigger>(v => Host.Set(v, "MapaViajar", "Nieve"));
            portal.SendMessage("OnTriggerEnter", Trigger(mine));
            Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Nieve"));
            // The portal leaves the Photon room as well as loading the map.
            Assert.False(PhotonNetwork.inRoom);
        }
    }
}
