/*
 * Tests the coconut mission, where the panel gets an id and a list of coconut objects that each
 * point back to the mission. Touches from a Player-tagged collider are counted and remove the
 * coconut. After the timed run, the final window shows the time and rewards and the saved currency
 * rises. The mission is then not offered again on the same day, which is tracked by PlayerPrefs
 * day and month keys under the mission id.
 */
using UnityEngine;
using UnnyNet;
using Xunit;

namespace Game.Tests.Missions
{
    public class CocosTests : MissionTest
    {
        static MisionCocos Cocos(int count)
        {
            var list = Window("Cocos");
            // The id Playa is the prefix of the PlayerPrefs keys PlayaMisionDia and PlayaMisionMes
            // used by the day test.
            var m = Panel<MisionCocos>(c => { Host.Set(c, "IdMision", "Playa"); Host.Set(c, "ListadoCocos", list); });
            for (int i = 0; i < count; i++)
            {
                var coco = new GameObject("Coco" + i, typeof(SphereCollider));
                coco.transform.SetParent(list.transform);
                Host.Set(coco.AddComponent<TocarYdarCoco>(), "Padre", m);
            }
            return m;
        }

        static void Touch(MisionCocos m, int i, string tag = "Player")
        {
            var who = new GameObject("jugador", typeof(BoxCollider)) { tag = tag };
            // The trigger message is sent straight to the coconut object, standing in for a
            // physics contact.
            W(m, "ListadoCocos").transform.GetChild(i).gameObject.SendMessage("OnTriggerEnter", who.GetComponent<Collider>());
        }

        [Fact] // J90
        public void TouchedCoconutsArePaidOnceADay()
        {
            var s = Registered();
            Assert.Null(UnnyNetHost.CreateGuild("Lobos", "", "open"));
            var m = Cocos(3);
            Host.Frames(3);
            Assert.True(W(m, "MensajeMisionDisponible").activeSelf);
            m.DialogoMision();
            Assert.True(W(m, "VentanaUi").activeSelf);

            m.ComenzarMision();
            Assert.True(W(m, "ListadoCocos").activeSelf);
            // Two touched coconuts read as 2/3 and are removed from the list, leaving one child.
            Touch(m, 0); Touch(m, 2);
            Host.Frame();
            Assert.Equal("2/3", Txt(m, "CocosTxt"));
            Assert.Equal(1, W(m, "ListadoCocos").transform.childCount);
            // Thirty-four one-second frames leave the final window shut; the next second opens it
            // showing 34s, 4 gems, 10 coins and 10 guild experience.
            Host.Frames(34, 1f);
            Assert.False(W(m, "VentanaFinal").activeSelf);
            Host.Frame(1f);
            Assert.Equal(("34s", "4", "10", "10"), (Txt(m, "ContadorTiempo"), Txt(m, "ResultadoGemasTexto"), Txt(m, "ResultadoMonedasTexto"), Txt(m, "XpGuild")));
            Assert.True(W(m, "VentanaFinal").activeSelf);
            Assert.False(W(m, "ListadoCocos").activeSelf);
            // The save holds 500 and 24 when the window opens. Four seconds later the first value
            // has grown by the 10 coins shown and the window has closed.
            Assert.Equal((500, 24), ((int)s.Guardado.DatosNuevosa[0], (int)s.Guardado.DatosNuevosa[1]));
            Host.Frames(4, 1f);
            Assert.Equal(510, (int)s.Guardado.DatosNuevosa[0]);
            Assert.False(W(m, "VentanaFinal").activeSelf);
            Assert.Contains("On Achievement Completed by id 2", Host.Log);
            Assert.Contains("On Achievement Completed by id 4", Host.Log);
            Assert.Equal(10, GuildXp());

            var again = Cocos(3);   // the same NPC the same day, after a reload
            Host.Frame();
            again.DialogoMision();
            // Once paid today, the new panel shows no availability marker and the dialogue opens
            // no window.
            Assert.False(W(again, "MensajeMisionDisponible").activeSelf);
            Assert.False(W(again, "VentanaUi").activeSelf);
        }

        [Fact]
        public void OnlyAColliderTaggedPlayerTakesACoconut()
        {
            var m = Cocos(1);
            Host.Frame();
            m.ComenzarMision();
            Touch(m, 0, "Untagged");
            Host.Frame();
            Assert.Equal("0/1", Txt(m, "CocosTxt"));
            Assert.Equal(1, W(m, "ListadoCocos").transform.childCount);
        }

        [Fact]
        public void ASaveFromAnotherDayOrMonthOffersTheMissionAgain()
        {
            var now = System.DateTime.Now;
            // A day one past today is kept within 1 to 28, so day 28 gives 1 and it never equals
            // today. Then the next month is used with the same day. Either mismatch makes the
            // mission available again.
            PlayerPrefs.SetInt("PlayaMisionDia", now.Day % 28 + 1);
            PlayerPrefs.SetInt("PlayaMisionMes", now.Month);
            var a = Cocos(0);
            Host.Frame();
            PlayerPrefs.SetInt("PlayaMisionDia", now.Day);
            PlayerPrefs.SetInt("PlayaMisionMes", now.Month % 12 + 1);
            var b = Cocos(0);
            Host.Frame();
            Assert.True(W(a, "MensajeMisionDisponible").activeSelf && W(b, "MensajeMisionDisponible").activeSelf);
        }
    }
}
