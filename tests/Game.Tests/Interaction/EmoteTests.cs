/*
 * Tests the emote and animation panels against the spawned own player. Emotes.EmoteEnviar shows
 * the chosen EmoteNew texture on an icon above the avatar and plays its clip only when ConAudio is
 * set. SetAnimation plays Animator states by number. It shows pro entries only when the matching
 * SistemaGuardado.MisDatos.Complementos flag is true.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests.Interaction
{
    // J55: emotes and animations.
    public class EmoteTests : InteractionTest
    {
        [Fact]
        public void AnEmoteShowsItsIconOverTheAvatarAndPlaysItsSound()
        {
            var icon = Host.MakePrefab(() => new GameObject("Icono", typeof(MeshRenderer)));
            Texture2D smile = new Texture2D(2, 2), heart = new Texture2D(2, 2);
            var laugh = new AudioClip();
            var me = SpawnPlayer(p =>
            {
                p.AddComponent<AudioSource>();
                var e = p.AddComponent<EmotesCharacter>();
                Host.Set(Host.Set(Host.Set(e, "PrfIcon", icon), "PosicionAltura", 2f), "ShaderPoner", Shader.Find("Unlit/Transparent"));
                // Emote 0 has no audio; emote 1 has ConAudio set with the laugh clip.
                Host.Set(e, "MisEmotes", new List<EmoteNew> { new EmoteNew { MiTextura = smile }, new EmoteNew { MiTextura = heart, ConAudio = true, MiAudio = laugh } });
            });
            var panel = Lay<Emotes>(e => Host.Set(e, "Padre", Spawner));
            Host.Frame();

            panel.EmoteEnviar(0);
            // Sending the silent emote plays nothing.
            Assert.Empty(Host.PlayedClips);
            panel.EmoteEnviar(1);
            // Both sends leave an icon under the player, and index 1 is the one from the second
            // emote.
            var shown = me.GetComponentsInChildren<MeshRenderer>()[1];
            Assert.Same(me.transform, shown.transform.parent);
            // The icon sits PosicionAltura (2) above the player's origin.
            Assert.Equal(new Vector3(0, 2, 0), shown.transform.localPosition);
            Assert.Same(heart, shown.material.mainTexture);
            Assert.Equal("Unlit/Transparent", shown.material.shader.name);
            Assert.Equal(new[] { laugh }, Host.PlayedClips);
        }

        [Fact]
        public void SetAnimationPlaysTheNumberedAnimationAndShowsProOnesOnlyWhenOwned()
        {
            var me = SpawnPlayer(p => { p.AddComponent<bl_PlayerMovement>(); Part<Animator>("Modelo", p.transform); });
            var save = Part<SistemaGuardado>("CHAT");
            // There is one Complementos flag, false, for the single pro animation object.
            save.MisDatos.Complementos = new List<bool> { false };
            var pro = new GameObject("Torreta"); pro.SetActive(false);
            var panel = Lay<SetAnimation>(s => Host.Set(Host.Set(s, "Padre", Spawner), "AnimacionesProListado", new[] { pro }));

            // Animation number 13 plays "Sit", and 21 plays "Sitia 2 Torreta".
            panel.SetAnim(13);
            Assert.Equal("Sit", me.GetComponentInChildren<Animator>().PlayedState);
            panel.SetAnim(21);
            Assert.Equal("Sitia 2 Torreta", me.GetComponentInChildren<Animator>().PlayedState);
            // The pro entry stays hidden while its flag is false and is shown once the flag turns
            // true.
            panel.RectificarAnimacionesPro();
            Assert.False(pro.activeSelf);
            save.MisDatos.Complementos[0] = true;
            panel.RectificarAnimacionesPro();
            Assert.True(pro.activeSelf);
        }
    }
}
