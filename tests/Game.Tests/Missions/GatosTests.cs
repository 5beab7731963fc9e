/*
 * Tests the cat mission. A layout places the player at (20, 0, 0) with its spawner disabled. The
 * mission panel then gets five cats, each with a nav agent, animator, number, two route points and
 * a collider object, all wired into private fields. A cat picked up counts toward 5 and follows
 * the player. Talking to the NPC with all five saves the reward and walks the cats to the NPC, and
 * the mission is not offered again.
 */
using UnityEngine;
using UnityEngine.AI;
using UnnyNet;
using Xunit;

namespace Game.Tests.Missions
{
    public class GatosTests : MissionTest
    {
        /// <summary>
        /// These fields are static so that Mision can fill them inside its layout lambdas and the
        /// tests can reach the cats and the player afterwards.
        /// </summary>
        static SimpleGato[] Gatos;
        static Transform Jugador;

        /// <summary>The NPC's mission with its five hidden cats, two route points each, and the spawned player.</summary>
        static MisionGatos Mision()
        {
            Gatos = new SimpleGato[5];
            MisionGatos m = null;
            Host.Lay(() =>
            {
                Jugador = new GameObject("jugador").transform;
                Jugador.position = new Vector3(20, 0, 0);
                var spawner = new GameObject("Spawner").AddComponent<SpawnerJugador>();
                spawner.EsteJugador = Jugador.gameObject;
                spawner.enabled = false;   // has spawned the player already
            });
            m = Panel<MisionGatos>(c =>
            {
                Host.Set(c, "IdMision", "Parque");
                // The NPC stands at (0, 0, 30), where every cat must end up after the reward.
                Host.Set(c, "Npc", new GameObject("Npc") { transform = { position = new Vector3(0, 0, 30) } });
                c.GatosMision = Window("Gatos");
                for (int i = 0; i < 5; i++)
                {
                    var g = Gatos[i] = new GameObject("Gato" + (i + 1), typeof(NavMeshAgent), typeof(Animator)).AddComponent<SimpleGato>();
                    g.transform.SetParent(c.GatosMision.transform);
                    (g.Ai, g.Anim, g.Padre) = (g.GetComponent<NavMeshAgent>(), g.GetComponent<Animator>(), c);
                    Host.Set(g, "Numerador", i + 1);
                    // The mission's private fields Gato1 to Gato5, Ruta1 to Ruta5 and Coll1 to
                    // Coll5 are filled by reflection for cat i+1.
                    Host.Set(c, "Gato" + (i + 1), g);
                    Host.Set(c, "Ruta" + (i + 1), new[] { new GameObject("a").transform, new GameObject("b").transform });
                    Host.Set(c, "Coll" + (i + 1), new GameObject("coll"));
                }
            });
            Host.Frame();
            return m;
        }

        [Fact] // J91
        public void FiveCatsPickedUpAreHandedInToTheNpcForTheReward()
        {
            var s = Registered();
            Assert.Null(UnnyNetHost.CreateGuild("Lobos", "", "open"));
            var m = Mision();
            Assert.True(W(m, "MensajeMisionDisponible").activeSelf);
            m.DialogoMision();
            Assert.True(W(m, "VentanaUi").activeSelf);
            m.AceptarMision();
            m.ComenzarMision();
            Assert.True(m.GatosMision.activeSelf && W(m, "VentanaProgreso").activeSelf && !W(m, "Coll3").activeSelf);
            Assert.Equal("0 / 5", Txt(m, "ProgresoTexto"));

            Host.Frames(6, 1f);
            // A second pick of the same cat is not counted again, so progress stays at 1 / 5.
            Gatos[1].RecogerGatito();
            Gatos[1].RecogerGatito();
            Assert.Equal("1 / 5", Txt(m, "ProgresoTexto"));
            Host.Frames(10, 1f);
            // Ten seconds later, the picked cat has reached the player's position.
            Assert.True(Vector3.Distance(Gatos[1].transform.position, Jugador.position) < 0.1f);
            foreach (var g in new[] { 0, 2, 3 }) Gatos[g].RecogerGatito();
            // Four of five cats picked up do not yet open the completed window.
            Assert.False(W(m, "VentanaCompletado").activeSelf);
            Gatos[4].RecogerGatito();
            Assert.Equal("5 / 5", Txt(m, "ProgresoTexto"));
            Assert.True(W(m, "VentanaCompletado").activeSelf && W(m, "TerminarMisionIndicador").activeSelf);

            // The dialogue with all five cats hands them in and saves 750 and 120.
            m.DialogoMision();
            Assert.Equal((750, 120), ((int)s.Guardado.DatosNuevosa[0], (int)s.Guardado.DatosNuevosa[1]));
            Assert.True(W(m, "VentanaRecompensa").activeSelf);
            Host.Frames(10);
            // After the reward, the cats start walking and within fifteen seconds all stand at the
            // NPC, with the reward window closed.
            Assert.True(Gatos[0].Anim.GetBool("Walk"));
            Host.Frames(15, 1f);
            Assert.All(Gatos, g => Assert.True(Vector3.Distance(g.transform.position, new Vector3(0, 0, 30)) < 0.1f));
            Assert.False(W(m, "VentanaRecompensa").activeSelf);
            Assert.Contains("On Achievement Completed by id 3", Host.Log);
            Assert.Contains("On Achievement Completed by id 5", Host.Log);
            Assert.Equal(100, GuildXp());

            W(m, "VentanaUi").SetActive(false);
            // The finished mission opens no window on a new dialogue, and a mission built afresh
            // shows no availability marker.
            m.DialogoMision();
            Assert.False(W(m, "VentanaUi").activeSelf || W(Mision(), "MensajeMisionDisponible").activeSelf);
        }

        [Fact]
        public void ACatCannotBePickedUpInItsFirstFiveSecondsNorHandedInBeforeAllFive()
        {
            var m = Mision();
            m.AceptarMision();
            m.ComenzarMision();
            // At four seconds a pick is refused. At six seconds the first four picks count, and a
            // dialogue with only four cats neither rewards nor ends the mission.
            Host.Frames(4, 1f);
            Gatos[0].RecogerGatito();
            Assert.Equal("0 / 5", Txt(m, "ProgresoTexto"));
            Host.Frames(2, 1f);
            for (int i = 0; i < 4; i++) Gatos[i].RecogerGatito();
            m.DialogoMision();
            Assert.Equal("4 / 5", Txt(m, "ProgresoTexto"));
            Assert.False(W(m, "VentanaRecompensa").activeSelf || m.Fin);
        }
    }
}
