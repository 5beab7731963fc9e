/*
 * Tests networked objects. SpawnBot spawns bots for a room's master client only, and
 * IntanciadorPhoton creates and removes objects. Further tests cover the connection overlay, voice
 * icons, team scores, networked sound and per-player volume. Most tests call EnterNewRoom so that
 * the local player owns the room before the networked action runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    // J51 bots, J56 voice indicators and mute, J57 networked spawn/destroy and sound, J59 overlay and team scores.
    public class NetworkObjectsTests : WorldTest
    {
        /// <summary>
        /// Builds a spawner with a bot prefab that carries a PhotonView and two spawn points, at x
        /// 1 and x 5.
        /// </summary>
        static SpawnBot LayBotSpawner()
        {
            var bot = Prefab("Bot", typeof(PhotonView));
            var a = new GameObject("a").transform; a.position = new Vector3(1, 0, 0);
            var b = new GameObject("b").transform; b.position = new Vector3(5, 0, 0);
            return Lay<SpawnBot>(s => { s.botObj = bot; s.position = new[] { a, b }; });
        }

        [Fact]
        public void TheMasterClientSpawnsOneBotPerSpawnPoint()
        {
            var spawner = LayBotSpawner();
            // Creating the room makes the local player master client, so both bots spawn and are
            // owned locally.
            EnterNewRoom();
            spawner.CargarBots();
            var bots = Object.FindObjectsOfType<PhotonView>();
            Assert.Equal(2, bots.Length);
            Assert.Contains(bots, v => v.transform.position == new Vector3(5, 0, 0));
            Assert.All(bots, v => Assert.True(v.isMine));
        }

        [Fact]
        public void AGuestInAnotherPlayersRoomSpawnsNoBots()
        {
            var spawner = LayBotSpawner();
            // Ana's room exists first, so joining it makes the local player a guest.
            PhotonNetwork.AddPlayer("Ana", "AnaRoom", new RoomOptions { MaxPlayers = 8 }, "1");
            PhotonNetwork.ConnectUsingSettings("1");
            // The result is not asserted here, and the test only waits for the lobby.
            Host.RunUntil(() => PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby);
            PhotonNetwork.JoinRoom("AnaRoom");
            Assert.True(Host.RunUntil(() => PhotonNetwork.inRoom));
            Assert.Equal(2, PhotonNetwork.room.PlayerCount);
            // As a guest, CargarBots creates no PhotonView objects.
            spawner.CargarBots();
            Assert.Empty(Object.FindObjectsOfType<PhotonView>());
        }

        [Fact]
        public void IntanciadorPhotonMakesAndRemovesItsObjectsForAll()
        {
            var item = Host.MakePrefab(() => new GameObject("Lamp"));
            var place = new GameObject("place").transform;
            var old = new GameObject("old");
            // The flags turn on sending to all, instancing under "place" and destroying "old".
            var action = Lay<IntanciadorPhoton>(x =>
            {
                x.gameObject.AddComponent<PhotonView>();
                Host.Set(x, "EnviarAll", true); Host.Set(x, "IntanciarBool", true); Host.Set(x, "RutaIntancia", place);
                Host.Set(x, "ObjetoIntancia", item); Host.Set(x, "EliminarBool", true); Host.Set(x, "EliminarObjeto", old);
            });
            EnterNewRoom();
            action.Accion();
            Host.Frame();
            // The clone becomes the first child of the instancing point.
            Assert.Equal("Lamp(Clone)", place.GetChild(0).name);
            Assert.True(old == null);
        }

        [Fact]
        public void LoadingShowsTheConnectionStateUntilInARoom()
        {
            var skin = ScriptableObject.CreateInstance<GUISkin>();
            // The overlay draws with the skin's one custom style.
            skin.customStyles = new[] { new GUIStyle() };
            var overlay = Lay<loading>(l => l.Skin = skin);
            Host.Frame();
            // Before connecting, the label shows the PeerCreated state.
            Assert.Contains("Status: PeerCreated", Host.GuiLabels);
            EnterNewRoom();
            Host.Frame();
            Assert.Contains("Status: Joined", Host.GuiLabels);
            // Once joined, the label reads "Status: Joined" and the overlay disables itself.
            Assert.False(overlay.enabled);
        }
        [Fact]
        public void TalkingIconsFollowTheVoice()
        {
            // Each icon is a child renderer of its recorder or speaker, and it is enabled only
            // while its parent transmits or plays.
            var rec = Part<PhotonVoiceRecorder>("me");
            var spk = Part<PhotonVoiceSpeaker>("ana");
            var micIcon = Part<MeshRenderer>("mic", rec.transform);
            var spkIcon = Part<MeshRenderer>("spk", spk.transform);
            micIcon.gameObject.AddComponent<HighlightRecorder>();
            spkIcon.gameObject.AddComponent<HighlightSpeaker>();
            // With the speaker playing and the recorder idle, only the speaker icon shows.
            spk.IsPlaying = true;
            Host.Frames(2);
            Assert.False(micIcon.enabled);
            Assert.True(spkIcon.enabled);
            // The mic icon turns on in the frame after transmitting starts.
            rec.IsTransmitting = true;
            Host.Frame();
            Assert.True(micIcon.enabled);
        }

        [Fact]
        public void TeamScoreboardAddsToTheRoomTotalsAndShowsThem()
        {
            EnterNewRoom();
            // The room's blue and red totals start at 2 and 1.
            PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "bs", 2 }, { "rs", 1 } });
            var board = Lay<TeamScoreboard>(t => { t.TeamBlue = Part<Text>("blue"); t.TeamRed = Part<Text>("red"); });
            Host.Frame();
            // SetScore(1, 0) adds 1 to blue, giving bs 3, and after 15 frames the texts read "3"
            // and "1".
            board.SetScore(1, 0);
            Host.Frames(15);
            Assert.Equal(3, PhotonNetwork.room.customProperties["bs"]);
            Assert.Equal(new[] { "3", "1" }, new[] { board.TeamBlue.text, board.TeamRed.text });
        }

        [Fact]
        public void ReproducirSonidoPlaysTheClipForAll()
        {
            // Sets the PhotonView, audio source and clip through the fields that the component
            // plays from.
            var clip = new AudioClip();
            var button = Lay<reproducirSonidoPhoton>(r =>
            {
                Host.Set(r, "PV", r.gameObject.AddComponent<PhotonView>());
                Host.Set(r, "AudioPadre", r.gameObject.AddComponent<AudioSource>());
                Host.Set(r, "SoundRc", clip);
            });
            EnterNewRoom();
            button.Accion();
            // The clip is played once, recorded in Host.PlayedClips.
            Assert.Equal(new[] { clip }, Host.PlayedClips);
        }

        [Fact]
        public void TheSliderSetsAPlayersVolumeAndZeroMutesThem()
        {
            var voice = Part<AudioSource>("ana");
            var muted = new GameObject("muted");
            var item = Lay<ItemMute>(i =>
            {
                Host.Set(i, "Nombre", Part<Text>("n")); Host.Set(i, "SlideS", Part<Slider>("s"));
                Host.Set(i, "BotonEnIconoMute", new GameObject("m")); Host.Set(i, "BotonEnIconoNoMute", new GameObject("nm"));
            });
            // Binds the row to the player's name, the muted-icon object and the player's voice
            // source.
            item.Constructor("Ana", muted, voice);
            item.AudioVolumen(0.4f);
            Assert.Equal(0.4f, voice.volume);
            Assert.False(muted.activeSelf);
            // A volume of 0.4 sets the source volume and leaves the muted icon hidden. A volume of
            // 0 shows the icon and sets the volume to 0.
            item.AudioVolumen(0);
            Assert.True(muted.activeSelf);
            Assert.Equal(0f, voice.volume);
        }
    }
}
