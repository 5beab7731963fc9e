/*
 * Drives the guild screen AdministradorClan and the older InvitacionGrupo panel against the web
 * save store. Store and Stored write and read per-user "InfoClan" records and per-clan "Clan"
 * records. Open builds the screen with invitation and member row templates and a spawner whose
 * EsteJugador is a name plate, then waits for the load. As swaps the Username pref and re-enables
 * the screen so it loads for that player. Press fills an input field, runs a button method and
 * waits. Windows, rows, role buttons and message texts are read back through Host.Get and Shown.
 */
using System.Linq;
using MaterialUI;
using PlayFab;
using PlayFab.GroupsModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Clans
{
    // J70: the guild screen (AdministradorClan with its member and invitation rows) and the old clan panel.
    public class GuildTests : WebSaveTest
    {
        /// <summary>
        /// Set by Open and used by every helper below, so each test calls Open first.
        /// </summary>
        AdministradorClan a;
        portalCreate plate;

        /// <summary>The guild screen opened by <paramref name="user"/>, in a room with the own avatar spawned.</summary>
        void Open(string user)
        {
            // The Username pref is what the screen treats as the current player.
            PlayerPrefs.SetString("Username", user);
            plate = Plate();
            Host.Lay(() =>
            {
                var spawner = new GameObject("Spawner").AddComponent<SpawnerJugador>();
                // The spawner is disabled; only EsteJugador is used, giving the screen a plate to
                // write the clan tag onto.
                spawner.enabled = false;
                spawner.EsteJugador = plate.gameObject;
                a = new GameObject("Gremio").AddComponent<AdministradorClan>();
                a.url = Url;
                // The invitation row template is parented under the screen and given the screen as
                // Padre, so a cloned row can call Aceptar.
                var fila = Wire(new GameObject("Invitacion").AddComponent<BotonAceptarClan>());
                fila.transform.SetParent(a.transform);
                fila.Padre = a;
                Host.Set(a, "BotonInvitacionClan", fila.gameObject);
                Host.Set(a, "BotonMiembro", Wire(new GameObject("Miembro").AddComponent<BotonMiembroClan>()).gameObject);
                Wire(a);
            });
            Host.Frames(10);
        }
        /// <summary>Another player opens the screen.</summary>
        void As(string user)
        {
            PlayerPrefs.SetString("Username", user);
            // Turning the object off and on makes the screen load again, now for the new Username.
            a.gameObject.SetActive(false);
            a.gameObject.SetActive(true);
            Host.Frames(10);
        }
        void Press(System.Action button, string input = null, string text = null)
        {
            if (input != null) Host.Get<InputField>(a, input).text = text;
            button();
            Host.Frames(10);
        }
        /// <summary>
        /// True only when the with-clan window is on and the no-clan window is off.
        /// </summary>
        bool WithClan => Host.Get<GameObject>(a, "VentanaConClan").activeSelf && !Host.Get<GameObject>(a, "VentanaSinClan").activeSelf;
        /// <summary>
        /// Member rows give their Nombre text; invitation rows have no BotonMiembroClan, so they
        /// fall back to their NombreTx text.
        /// </summary>
        string[] Rows(string list) => Host.Get<Transform>(a, list).Cast<Transform>()
            .Select(r => r.GetComponent<BotonMiembroClan>()?.Nombre.text ?? Shown(r.GetComponent<BotonAceptarClan>(), "NombreTx")).ToArray();
        /// <summary>
        /// Interactable state of the admin options, member options and Administrador button, in
        /// that order; the leader gets {true, false, false}.
        /// </summary>
        bool[] Roles => new[] { "AdministradorOpciones", "MiembroOpciones", "AdministradrBoton" }.Select(b => Host.Get<MaterialButton>(a, b).interactable).ToArray();

        static void Member(string user, string clan, params string[] invitations) =>
            Store(user, "InfoClan", new InfoClanJugador { MiClan = clan, ClanInvitacion = invitations.ToList() });
        /// <summary>A clan led by its first member, 10 points each; every member's record names it.</summary>
        static void Clan(string name, params string[] members)
        {
            // The first member is "Leader" and the rest are "Member", each worth 10 points, so
            // three members show "SCORE = 30".
            Store(name, "Clan", new ClanInfo
            {
                NombreDelClan = name, Noticias = "News", NombreLider = members[0],
                Miembros = members.Select((m, i) => new MiembrosClan { Nombre = m, Rango = i == 0 ? "Leader" : "Member", Puntaje = 10 }).ToList()
            });
            foreach (var m in members) Member(m, name);
        }
        static string[] Members(string clan) => Stored<ClanInfo>(clan, "Clan").Miembros.Select(m => m.Nombre).ToArray();

        [Fact]
        public void WithoutClanTheInvitationsShow_ANewPlayerGetsAnEmptyRecord()
        {
            Open("bob");
            Assert.False(WithClan);
            Assert.Empty(Rows("RutaInvitacionClan"));
            // Opening the screen alone stores an empty record for a player who had none.
            Assert.Equal("", Stored<InfoClanJugador>("bob", "InfoClan").MiClan);
            Member("ana", "", "Lobos", "Osos");
            As("ana");
            Assert.False(WithClan);
            Assert.Equal(new[] { "Lobos", "Osos" }, Rows("RutaInvitacionClan"));
        }

        [Fact]
        public void WithClanItsNameNewsMembersScoreAndTheRoleButtonsShow_TheTagGoesToTheNamePlate()
        {
            Clan("Lobos", "ana", "beto", "carla");
            var clan = Stored<ClanInfo>("Lobos", "Clan");
            // Promoting the third member to Administrador is what later enables only the third
            // role button for that player.
            clan.Miembros[2].Rango = "Administrador";
            Store("Lobos", "Clan", clan);
            Open("ana");
            Assert.True(WithClan);
            // Expected texts: the clan name, its news, member count over the 50 cap, and the
            // summed score.
            Assert.Equal(new[] { "Lobos", "News", "3/50", "SCORE = 30" }, new[] { "TituloNombreClan", "NoticiasClanTexto", "NumeroDeJugadores", "PuntajeClanTexto" }.Select(f => Shown(a, f)));
            Assert.Equal(new[] { "ana", "beto", "carla" }, Rows("RutaMiembro"));
            Assert.Equal("Lobos", PlayerPrefs.GetString("NombreGremio"));
            Assert.Equal("[Lobos]", Shown(plate, "TextoGuild"));
            Assert.Equal(new[] { true, false, false }, Roles);
            As("beto");
            Assert.Equal(new[] { false, true, false }, Roles);
            As("carla");
            Assert.Equal(new[] { false, false, true }, Roles);
        }

        [Fact]
        public void AClanThatIsGoneShowsTheNoClanWindowWithTheInvitations()
        {
            // No "Fantasma" clan record exists, so the player falls back to the no-clan window
            // while keeping their invitations.
            Member("ana", "Fantasma", "Lobos");
            Open("ana");
            Assert.False(WithClan);
            Assert.Equal(new[] { "Lobos" }, Rows("RutaInvitacionClan"));
        }

        [Fact]
        public void WhileTheServerCantBeReachedOrRefusesTheLoadIsRetriedAfterAWait()
        {
            Clan("Lobos", "ana");
            Open("ana");
            // An empty url makes the load fail and log once; after the url is restored, frames
            // stepping one second each let the retry succeed.
            a.url = "";
            As("ana");
            Assert.Single(Host.Log, l => l == "Error: Load Failed");
            a.url = Url;
            Host.Frames(5, 1f);
            Assert.True(WithClan);
            Assert.False(Host.Get<GameObject>(a, "VentanaCargando").activeSelf);
            // This player has only an "Otro" record and no InfoClan, so the load logs "Sin Datos".
            Store("beto", "Otro", 0, "otra");
            As("beto");
            Assert.Single(Host.Log, l => l == "Sin Datos");
        }

        [Fact]
        public void CreateMakesTheLeadersClan_EmptyOrTakenNamesAreRefused()
        {
            Open("ana");
            Press(a.CrearClan, "NombreClanInput", "");
            Assert.Equal("Invalid input parameters", Shown(a, "MensajeErrorCrearClan"));
            // Takes the group name directly in PlayFab, so creating "Osos" through the screen is
            // refused.
            PlayFabGroupsAPI.CreateGroup(new CreateGroupRequest { GroupName = "Osos" }, null, null);
            Press(a.CrearClan, "NombreClanInput", "Osos");
            Assert.Equal("Group name not available", Shown(a, "MensajeErrorCrearClan"));
            Assert.False(WithClan);
            Press(a.CrearClan, "NombreClanInput", "Lobos");
            Assert.True(WithClan);
            Assert.Equal(("Lobos", "1/50"), (Shown(a, "TituloNombreClan"), Shown(a, "NumeroDeJugadores")));
            Assert.Equal(new[] { "ana" }, Rows("RutaMiembro"));
            Assert.Equal("ana", Stored<ClanInfo>("Lobos", "Clan").NombreLider);
            Assert.Equal("Lobos", Stored<InfoClanJugador>("ana", "InfoClan").MiClan);
            Assert.False(Host.Get<GameObject>(a, "VentanaCargando").activeSelf);
        }

        [Fact]
        public void InviteAddsTheClanToThePlayersInvitationsOnce()
        {
            Clan("Lobos", "ana");
            Member("beto", "");
            Open("ana");
            // Expected messages in order: a first invite, a repeat, an unknown player and an empty
            // name.
            foreach (var (name, said) in new[] { ("beto", "Success"), ("beto", "User already invit"), ("nadie", "Error"), ("", "Insert Name") })
            {
                Press(a.InvitarUsuarioAlClan, "NombreInvitadoInput", name);
                Assert.Equal(said, Shown(a, "ErrorInvitarUsuario"));
            }
            // The repeated invite was not added, leaving a single entry.
            Assert.Equal(new[] { "Lobos" }, Stored<InfoClanJugador>("beto", "InfoClan").ClanInvitacion);
        }

        [Fact]
        public void AcceptingAnInvitationJoins_AFullGuildRefuses()
        {
            Clan("Lobos", "ana");
            Member("beto", "", "Lobos");
            Open("beto");
            Press(Host.Get<Transform>(a, "RutaInvitacionClan").GetChild(0).GetComponent<BotonAceptarClan>().Aceptar);
            Assert.True(WithClan);
            Assert.Equal(new[] { "ana", "beto" }, Rows("RutaMiembro"));
            Assert.Empty(Stored<InfoClanJugador>("beto", "InfoClan").ClanInvitacion);
            // Fifty members fill the clan to the cap shown as "/50", so accepting is refused and
            // the count stays at 50.
            Clan("Osos", Enumerable.Range(0, 50).Select(i => "m" + i).ToArray());
            Member("carla", "", "Osos");
            As("carla");
            Press(Host.Get<Transform>(a, "RutaInvitacionClan").GetChild(0).GetComponent<BotonAceptarClan>().Aceptar);
            Assert.Equal("Guild full", Shown(a, "ErrorSinClan"));
            Assert.False(WithClan);
            Assert.Equal(50, Members("Osos").Length);
        }

        [Fact]
        public void PromoteAndDemoteSaveTheMembersRank()
        {
            Clan("Lobos", "ana", "beto");
            Open("ana");
            Press(a.AcenderUsuario, "NombreUsuarioAcender", "beto");
            Assert.Equal("Success", Shown(a, "ErrorUsuarioAcender"));
            Assert.Equal("Administrador", Stored<ClanInfo>("Lobos", "Clan").Miembros[1].Rango);
            // No new name is entered, so the demotion acts on the name still in the input field
            // from the promotion.
            Press(a.DesenderUsuario);
            Assert.Equal("Member", Stored<ClanInfo>("Lobos", "Clan").Miembros[1].Rango);
            Press(a.AcenderUsuario, "NombreUsuarioAcender", "nadie");
            Assert.Equal("Error User not Found", Shown(a, "ErrorUsuarioAcender"));
        }

        [Fact]
        public void RemoveTakesAMemberOut_NotTheLeaderNorAStranger()
        {
            Clan("Lobos", "ana", "beto", "carla");
            Member("dani", "");
            Open("ana");
            // "ANA" is still refused as the leader, who is stored as "ana"; a player outside the
            // clan, an empty name and a valid member follow.
            foreach (var (name, said) in new[] { ("ANA", "Error Leader"), ("dani", "the user does not belong to your clan"), ("", "Error"), ("beto", "Success") })
            {
                Press(a.ElimiarMiembro, "NombreEliminarMiembro", name);
                Assert.Equal(said, Shown(a, "ErrorELiminarMiembroTexto"));
            }
            Assert.Equal(new[] { "ana", "carla" }, Members("Lobos"));
            Assert.Equal(new[] { "ana", "carla" }, Rows("RutaMiembro"));
            Assert.Equal("", Stored<InfoClanJugador>("beto", "InfoClan").MiClan);
        }

        [Fact]
        public void LeavingTakesThePlayerOutOfTheClan()
        {
            Clan("Lobos", "ana", "beto");
            Open("beto");
            Press(a.SalirmeDelClan);
            Assert.False(WithClan);
            Assert.Equal(new[] { "ana" }, Members("Lobos"));
            // Leaving also clears the NombreGremio pref that the screen set on load.
            Assert.Equal("", PlayerPrefs.GetString("NombreGremio"));
        }

        [Fact]
        public void OnlyTheLeaderDeletesTheClan()
        {
            Clan("Lobos", "ana", "beto");
            Open("beto");
            // A plain member's delete leaves the clan record untouched.
            Press(a.EliminarClan);
            Assert.Equal("Lobos", Stored<ClanInfo>("Lobos", "Clan").NombreDelClan);
            As("ana");
            Press(a.EliminarClan);
            // The leader's delete empties NombreDelClan, and the other member also sees the
            // no-clan window afterwards.
            Assert.Equal("", Stored<ClanInfo>("Lobos", "Clan").NombreDelClan);
            Assert.False(WithClan);
            As("beto");
            Assert.False(WithClan);
        }

        [Fact]
        public void TheOldClanPanelShowsTheWindowAndJoinsWithTheSamePassword()
        {
            Clan("Lobos", "ana");
            Member("beto", "");
            PlayerPrefs.SetString("Username", "beto");
            var g = Lay<InvitacionGrupo>(p => { p.url = Url; Wire(p); });
            // One-second frames give the old panel time to finish its load.
            Host.Frames(3, 1f);
            GameObject Window(string f) => Host.Get<GameObject>(g, f);
            Assert.True(Window("VentanaSinClan").activeSelf);
            g.UnirseAlClan("Lobos");
            Host.Frames(20, 0.5f);
            Assert.Equal(new[] { "ana", "beto" }, Members("Lobos"));
            Assert.Equal("Lobos", Stored<InfoClanJugador>("beto", "InfoClan").MiClan);
            Assert.True(Window("VentanaConClan").activeSelf);
            Assert.False(Window("VentanaCargando").activeSelf);
        }

        [Fact]
        public void TheOldClanPanelEndsLoadingWithoutTheClanWhenThePlayersRecordIsRefused()
        {
            Clan("Lobos", "ana");
            // Per the test name, this player's record is stored so that the server refuses it;
            // joining must still end the loading window and show no clan.
            Store("beto", "InfoClan", new InfoClanJugador(), "otra");
            PlayerPrefs.SetString("Username", "beto");
            var g = Lay<InvitacionGrupo>(p => { p.url = Url; Wire(p); });
            Host.Frames(5, 1f);
            g.UnirseAlClan("Lobos");
            Host.Frames(20, 0.5f);
            Assert.False(Host.Get<GameObject>(g, "VentanaCargando").activeSelf);
            Assert.True(Host.Get<GameObject>(g, "VentanaSinClan").activeSelf);
        }
    }
}
