using System;
using System.Reflection;
using Game.Tests.Accounts;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests.Missions
{
    /// <summary>A registered player on the login scene (the "CHAT" object, UnnyNet signed in) and mission panels.</summary>
    public abstract class MissionTest : AccountTest
    {
        /// <summary>Lays <typeparamref name="T"/> with every unset serialized GameObject field a hidden window and every
        /// Text or Button field a new one (named as the field); <paramref name="fields"/> sets the rest first.</summary>
        protected static T Panel<T>(Action<T> fields = null) where T : Component => Lay<T>(c =>
        {
            fields?.Invoke(c);
            foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(c) == null)
                    f.SetValue(c, f.FieldType == typeof(GameObject) ? Window(f.Name) : f.FieldType == typeof(Text) ? UI<Text>(f.Name)
                        : f.FieldType == typeof(Button) ? UI<Button>(f.Name) : null);
        });

        protected static GameObject W(Component c, string field) => Host.Get<GameObject>(c, field);
        protected static string Txt(Component c, string field) => Host.Get<Text>(c, field).text;

        /// <summary>The guild experience the service holds for the player's guild.</summary>
        protected static int GuildXp()
        {
            int xp = -1;
            UnnyNet.UnnyNet.GetGuildInfo(true, r => xp = System.Text.Json.JsonDocument.Parse(r.Data).RootElement.GetProperty("experience").GetInt32());
            Host.Frame();
            return xp;
        }
    }
}
