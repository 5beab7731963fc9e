/*
 * Tests the name plate's guild tag, its downloaded profile picture and its bubble, as well as a
 * leaderboard row that downloads its picture the same way. Downloads finish off the main thread,
 * so the tests poll with Downloaded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    // J58 name plate; J53's leaderboard row.
    public class NamePlateTests : WorldTest
    {
        [Fact]
        public void NamePlateShowsGuildPictureAndABubbleThatGoesAway()
        {
            var plate = Plate();
            // The buffered RPC sets the guild text, which is shown wrapped in brackets.
            plate.PV.RPC("SetearGuild", PhotonTargets.AllBuffered, "Lobos");
            Assert.Equal("[Lobos]", Host.Get<Text>(plate, "TextoGuild").text);
            // The sprite appears only after the image download completes.
            plate.ActualizarImagenPerfil(PictureUrl());
            Assert.True(Downloaded(() => Host.Get<Image>(plate, "ImagenPerfil").sprite != null));
            plate.RecibirMensajeBubble("hey");
            var bubble = Host.Get<GameObject>(plate, "Bubble");
            Assert.True(bubble.activeSelf);
            // Ten frames of 1 s each hide the bubble again.
            Host.Frames(10, 1f);
            Assert.False(bubble.activeSelf);
        }
        [Fact]
        public void LeaderboardRowShowsNameScoreRankAndTheDownloadedPicture()
        {
            var row = Lay<BotonLeaderBoard>(b => { foreach (var f in new[] { "Nombre", "Puntaje", "Posicion" }) Host.Set(b, f, Part<Text>(f)); Host.Set(b, "Imagen", Part<Image>("img")); });
            // The arguments fill name, score, picture URL and rank in that order.
            row.Constructor("Ana", "120", PictureUrl(), "#1");
            Assert.Equal(new[] { "Ana", "120", "#1" }, new[] { Shown(row, "Nombre"), Shown(row, "Puntaje"), Shown(row, "Posicion") });
            Assert.True(Downloaded(() => Host.Get<Image>(row, "Imagen").sprite != null));
            // The sprite is built from the downloaded image, which is 3 pixels wide.
            Assert.Equal(3, Host.Get<Image>(row, "Imagen").sprite.texture.width);
        }

    }
}
