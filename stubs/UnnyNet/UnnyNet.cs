// Stand-in for UnnyNet (a social service with its own overlay: players, guilds, achievements): a plain
// in-process service with the delegates and calls the project's files use. Answers and events arrive on a
// later frame. An achievement completes the first time it is reported. Forgotten on Host.Reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using StandIns;
using UnityEngine;

namespace UnnyNet
{
    /// <summary>What a call's callback receives: whether it worked and its JSON answer.</summary>
    public class ResponseData
    {
        public bool Success;
        public string Data;
    }

    public static class UnnyNetBase
    {
        public static Action<Dictionary<string, string>> m_OnPlayerAuthorized;
        public static Action<string> m_OnPlayerNameChanged;
        /// <summary>Asked before a guild is made; a non-null answer is the error that refuses it.</summary>
        public static Func<Dictionary<string, string>, string> m_OnNewGuildRequest;
        public static Action<Dictionary<string, string>> m_OnNewGuild;
        public static Action<Dictionary<string, string>> m_OnRankChanged;
        public static Action<Dictionary<string, string>> m_OnAchievementCompleted;

        /// <summary>The overlay's web view has nothing to load here.</summary>
        public static void InitializeUnnyNet() { }
        public static void OpenUnnyNet() => UnnyNetHost.OverlayOpens++;
    }

    public static class UnnyNet
    {
        internal sealed class Player { public string Id, Email, Name, Password; public Guild Guild; public readonly HashSet<int> Achievements = new HashSet<int>(); }
        internal sealed class Guild { public string Id, Name; public int Experience; }

        static readonly List<Player> s_players = new List<Player>();
        internal static Player s_player;
        static readonly bool s_hooked = Hook();
        static bool Hook()
        {
            Host.Resetting += () =>
            {
                s_players.Clear(); s_player = null; UnnyNetHost.OverlayOpens = 0;
                UnnyNetBase.m_OnPlayerAuthorized = null; UnnyNetBase.m_OnPlayerNameChanged = null; UnnyNetBase.m_OnNewGuildRequest = null;
                UnnyNetBase.m_OnNewGuild = null; UnnyNetBase.m_OnRankChanged = null; UnnyNetBase.m_OnAchievementCompleted = null;
            };
            return true;
        }

        internal static void Answer(Action<ResponseData> callback, object data, bool success = true)
        {
            _ = s_hooked;
            var r = new ResponseData { Success = success, Data = JsonSerializer.Serialize(data) };
            Later.Post(() => callback?.Invoke(r));
        }
        static bool Refused(Action<ResponseData> callback)
        {
            if (s_player != null) return false;
            Answer(callback, new Dictionary<string, object> { ["error"] = "Player is not authorized" }, false);
            return true;
        }

        /// <summary>Signs the player in (made, with this password, on first use of the email) and raises
        /// m_OnPlayerAuthorized; another password than the account's is refused and signs no one in.</summary>
        public static void AuthorizeWithCredentials(string email, string password, string name, Action<ResponseData> callback)
        {
            _ = s_hooked;
            var p = s_players.FirstOrDefault(x => x.Email == email);
            if (p == null) s_players.Add(p = new Player { Id = "u" + (s_players.Count + 1), Email = email, Name = name, Password = password });
            if (p.Password != password) { s_player = null; Answer(callback, new Dictionary<string, object> { ["error"] = "Wrong password" }, false); return; }
            s_player = p;
            var prms = new Dictionary<string, string> { ["unny_id"] = p.Id, ["email"] = p.Email, ["name"] = p.Name };
            Later.Post(() => UnnyNetBase.m_OnPlayerAuthorized?.Invoke(prms));
            Answer(callback, prms);
        }

        public static void ForceLogout(Action<ResponseData> callback = null)
        {
            s_player = null;
            Answer(callback, new Dictionary<string, object>());
        }

        public static void ReportAchievements(int id, int progress, Action<ResponseData> callback)
        {
            if (Refused(callback)) return;
            if (s_player.Achievements.Add(id))
            {
                var prms = new Dictionary<string, string> { ["ach_id"] = id.ToString() };
                Later.Post(() => UnnyNetBase.m_OnAchievementCompleted?.Invoke(prms));
            }
            Answer(callback, new Dictionary<string, object> { ["ach_id"] = id, ["progress"] = progress });
        }

        public static void AddGuildExperience(int experience, Action<ResponseData> callback)
        {
            if (Refused(callback)) return;
            var g = s_player.Guild;
            if (g != null) g.Experience += experience;
            Answer(callback, g == null ? new Dictionary<string, object> { ["error"] = "Player is not in a guild" } : GuildInfo(g), g != null);
        }

        /// <summary>The player's guild as JSON (guild_id, display_name, experience), or an "error" entry.</summary>
        public static void GetGuildInfo(bool full, Action<ResponseData> callback)
        {
            if (Refused(callback)) return;
            var g = s_player.Guild;
            Answer(callback, g == null ? new Dictionary<string, object> { ["error"] = "Player is not in a guild" } : GuildInfo(g), g != null);
        }
        static Dictionary<string, object> GuildInfo(Guild g) =>
            new Dictionary<string, object> { ["guild_id"] = g.Id, ["display_name"] = g.Name, ["experience"] = g.Experience };
    }

    /// <summary>Stand-in only: the player's part inside the overlay, which the host plays.</summary>
    public static class UnnyNetHost
    {
        /// <summary>How many times the game opened the overlay.</summary>
        public static int OverlayOpens;

        /// <summary>The player creates a guild in the overlay: the game's m_OnNewGuildRequest may refuse it (its
        /// answer is returned); otherwise the signed-in player leads the new guild and m_OnNewGuild follows.</summary>
        public static string CreateGuild(string name, string description, string type)
        {
            var p = UnnyNet.s_player;
            if (p == null) return "Player is not authorized";
            var prms = new Dictionary<string, string> { ["name"] = name, ["description"] = description, ["type"] = type };
            var error = UnnyNetBase.m_OnNewGuildRequest?.Invoke(prms);
            if (error != null) return error;
            p.Guild = new UnnyNet.Guild { Id = "g" + p.Id, Name = name };
            var made = new Dictionary<string, string> { ["name"] = name, ["description"] = description, ["guild_id"] = p.Guild.Id };
            StandIns.Later.Post(() => UnnyNetBase.m_OnNewGuild?.Invoke(made));
            return null;
        }
    }
}
