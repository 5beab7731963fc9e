using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Interaction
{
    // J63: shooting and weapon switch.
    public class WeaponTests : InteractionTest
    {
        static readonly AudioClip Shot = new AudioClip(), Reloaded = new AudioClip();

        /// <summary>A player with a gun (3 bullets) and a blade switched by Q, the aim HUD and a target 10 m ahead.</summary>
        static GameObject Armed(out Health target)
        {
            var hud = Part<Transform>("AimGUI", Part<Transform>("GameUI", Part<Transform>("Multiplayer")));
            Part<Image>("Reload", hud); Part<Image>("Bullets", hud); Part<Text>("BulletsText", hud);
            var cam = Part<Camera>("Main Camera"); cam.tag = "MainCamera"; cam.transform.position = new Vector3(0, 1, 0);
            target = Part<Health>("Diana");
            target.gameObject.AddComponent<PhotonView>();
            // The target's collider is a 1 m box centred at z = 10 at camera height. A shot from
            // the camera at (0, 1, 0) hits its front face at (0, 1, 9.5), where the spark appears.
            Part<BoxCollider>("cuerpo", target.transform).transform.position = new Vector3(0, 1, 10);
            var spark = Host.MakePrefab(() => new GameObject("Chispa"));
            return SpawnPlayer(p =>
            {
                p.AddComponent<PlayerController>();
                var gun = Weapon<Gun>("Pistola", p);
                // lMask ~0 lets the ray hit every layer.
                gun.Hit_Effect = spark; gun.lMask = ~0; gun.ReloadSoundEffect = Reloaded;
                var manager = p.AddComponent<WeaponManager>();
                manager.Key = KeyCode.Q;
                manager.Weapons = new Weapon[] { gun, Weapon<Cutter>("Cuchillo", p) };
            });
        }

        static T Weapon<T>(string name, GameObject player) where T : Weapon
        {
            var w = Part<T>(name, player.transform);
            w.gameObject.AddComponent<PhotonView>(); w.gameObject.AddComponent<Animator>(); w.gameObject.AddComponent<AudioSource>();
            w.SoundEffect = Shot;
            return w;
        }

        [Fact]
        public void OnlyTheOwnersGunFiresHitsTheTargetAndReloadsWhenEmpty()
        {
            var me = Armed(out var target);
            var gun = me.GetComponentInChildren<Gun>();
            // Ana's copy of the player prefab holds its own gun, which must not fire on the local
            // Fire1 press.
            var hers = PhotonNetwork.InstantiateAs(PhotonNetwork.AddPlayer("Ana"), "Jugador", Vector3.zero, Quaternion.identity);
            Host.Input.PressButton("Fire1");
            Host.Frame();
            Assert.Equal(3, hers.GetComponentInChildren<Gun>().CurrentBullets);
            Assert.Equal(2, gun.CurrentBullets);
            Assert.Equal("2/3", GameObject.Find("BulletsText").GetComponent<Text>().text);
            // Each shot takes 33.3. One shot leaves 66.7 and the HUD reads "2/3"; all three leave
            // 0.1.
            Assert.Equal(66.7f, target.CurrentHealth, 3);
            Assert.Same(PhotonNetwork.player, target.LastAttacker);
            Assert.Equal(new Vector3(0, 1, 9.5f), GameObject.Find("Chispa(Clone)").transform.position);
            Assert.Equal(new[] { Shot }, Host.PlayedClips);
            Assert.Equal(1, gun.GetComponent<Animator>().GetInteger("WeaponState"));

            Assert.True(Host.RunUntil(() => gun.CurrentBullets == 0));
            Host.Input.ReleaseButton("Fire1");
            Assert.Equal(0.1f, target.CurrentHealth, 3);
            // With the gun empty and Fire1 released, it reloads to 3 and plays the reload clip.
            Assert.True(Host.RunUntil(() => gun.CurrentBullets == 3));
            Assert.Contains(Reloaded, Host.PlayedClips);
        }

        [Fact]
        public void WeaponManagerSwitchesByKeyAndOthersFollowThePlayerPropertyWs()
        {
            var me = Armed(out _);
            var manager = me.GetComponent<WeaponManager>();
            var ana = PhotonNetwork.AddPlayer("Ana");
            var hers = PhotonNetwork.InstantiateAs(ana, "Jugador", Vector3.zero, Quaternion.identity);
            Host.Frame();
            Host.Input.Tap(KeyCode.Q);
            Host.Frame();
            Assert.False(manager.Weapons[0].gameObject.activeSelf);
            Assert.True(manager.Weapons[1].gameObject.activeSelf);
            // Switching with Q publishes the chosen index as the "ws" player property.
            Assert.Equal(1, PhotonNetwork.player.CustomProperties["ws"]);

            // Remote copies ignore the local key and switch only when their owner's "ws" changes.
            Assert.True(hers.transform.Find("Pistola").gameObject.activeSelf);
            ana.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "ws", 1 } });
            Host.Frame();
            Assert.True(hers.transform.Find("Cuchillo").gameObject.activeSelf);
            Assert.False(hers.transform.Find("Pistola").gameObject.activeSelf);
        }
    }
}
