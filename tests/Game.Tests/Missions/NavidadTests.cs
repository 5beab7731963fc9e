/*
 * Tests for the Christmas mission. Each RecogerItem call rewrites the Mensajito panel's title with
 * the count of boxes got, and rewrites its detail with the status of boxes 1 to 5. The fifth
 * counted box grants accessory 21 and opens VentanaGano, which closes after about five seconds of
 * frames. Ids outside 1 to 5 are stored in PlayerPrefs but are not counted.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests.Missions
{
    public class NavidadTests : MissionTest
    {
        [Fact] // J93
        public void EachBoxSendsTheStatusOfAllFiveAndTheFifthWinsAccessory21()
        {
            var s = Registered();
            // The message panel is laid before the mission panel; the assertions read its Titulo
            // and Detalle texts.
            var msg = Panel<Mensajito>();
            var n = Panel<MisionNavideña>();
            // The boxes arrive in the order 2, 5, 1, 4, yet the detail lists boxes 1 to 5 in
            // order, with box 3 not got, and the title counts 4.
            foreach (var id in new[] { 2, 5, 1, 4 }) n.RecogerItem(id);
            Assert.Equal("CHRISTMAS BOX GOT 4", Txt(msg, "Titulo"));
            Assert.Equal("#--BOX 1 GOT \n#--BOX 2 GOT \n#--BOX 3 NOT GOT \n#--BOX 4 GOT \n#--BOX 5 GOT", Txt(msg, "Detalle"));
            Assert.False(W(n, "VentanaGano").activeSelf || s.Guardado.MisDatos.Accesorios[21]);

            n.RecogerItem(3);
            Assert.EndsWith("BOX 3 GOT \n#--BOX 4 GOT \n#--BOX 5 GOT", Txt(msg, "Detalle"));
            Assert.True(W(n, "VentanaGano").activeSelf && s.Guardado.MisDatos.Accesorios[21]);
            // After three one-second frames the window is still open; after two more it is closed.
            Host.Frames(3, 1f);
            Assert.True(W(n, "VentanaGano").activeSelf);
            Host.Frames(2, 1f);
            Assert.False(W(n, "VentanaGano").activeSelf);
        }

        [Fact]
        public void BoxesOutsideOneToFiveAreKeptButDoNotCount()
        {
            Registered();
            Panel<Mensajito>();
            var n = Panel<MisionNavideña>();
            foreach (var id in new[] { 1, 2, 3, 4, 6 }) n.RecogerItem(id);
            // Box 6 is stored under "navi2018-6", but only four boxes count, so nothing is won.
            Assert.Equal(1, PlayerPrefs.GetInt("navi2018-6"));
            Assert.False(W(n, "VentanaGano").activeSelf);
        }
    }
}
