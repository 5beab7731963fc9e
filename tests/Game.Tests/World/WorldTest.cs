using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>Tests in the Photon world: prefabs by resource name, a room of one's own, UI parts, a picture URL.</summary>
    public abstract class WorldTest : EngineTest
    {
        /// <summary>A prefab registered under its name, as PhotonNetwork.Instantiate finds it in Resources.</summary>
        protected static GameObject Prefab(string name, params Type[] components)
        {
            var p = Host.MakePrefab(() => new GameObject(name, components));
            Host.RegisterResource(name, p);
            return p;
        }

        /// <summary>Connects and opens a new room, so this player is its master client.</summary>
        protected static void EnterNewRoom(string room = "R1")
        {
            PhotonNetwork.ConnectUsingSettings("1");
            Assert.True(Host.RunUntil(() => PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby));
            PhotonNetwork.CreateRoom(room, new RoomOptions { MaxPlayers = 4 }, null);
            Assert.True(Host.RunUntil(() => PhotonNetwork.inRoom));
        }

        /// <summary>In a new room, the own avatar with its name plate (guild and bubble texts, picture, hidden bubble).</summary>
        protected static portalCreate Plate()
        {
            var p = Prefab("Avatar", typeof(PhotonView));
            Host.MakePrefab(() =>
            {
                var plate = p.AddComponent<portalCreate>();
                foreach (var f in new[] { "TextoGuild", "TextoBubble" }) Host.Set(plate, f, Part<Text>(f, p.transform));
                Host.Set(plate, "ImagenPerfil", Part<Image>("foto", p.transform));
                var bubble = new GameObject("bubble"); bubble.transform.SetParent(p.transform); bubble.SetActive(false);
                Host.Set(plate, "Bubble", bubble);
                return p;
            });
            EnterNewRoom();
            return PhotonNetwork.Instantiate("Avatar", Vector3.zero, Quaternion.identity, 0).GetComponent<portalCreate>();
        }

        /// <summary>A new object named <paramref name="name"/> carrying <typeparamref name="T"/>, under <paramref name="parent"/>.</summary>
        protected static T Part<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>Runs frames until <paramref name="cond"/> holds, for up to 5 s of real time (a download ends on another thread).</summary>
        protected static bool Downloaded(Func<bool> cond) => cond() || Wait.Until(cond, 5000, 1 / 60f);

        /// <summary>The text of the Text in <paramref name="c"/>'s field <paramref name="field"/>.</summary>
        protected static string Shown(Component c, string field) => Host.Get<Text>(c, field).text;

        /// <summary>A file:// URL of a 3x2 PNG picture.</summary>
        protected static string PictureUrl()
        {
            var path = Path.Combine(Host.PersistentDataPath, "pic.png");
            File.WriteAllBytes(path, new Texture2D(3, 2).EncodeToPNG());
            return "file://" + path;
        }
    }
}
