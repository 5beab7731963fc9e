// Stand-in for Bayat SaveGamePro's web saver (SaveGameWeb), a client of a save server that can't be had here: a
// small working replacement doing the server's work on this machine. Records are kept as JSON per user and
// identifier in a folder under Application.persistentDataPath; a user is made by its first save, with that
// password. Save and Download are coroutines answered on the next frame; Request is the answer as a web request
// reports it: an identifier never saved for the user is not found (HTTP 404), a wrong password for an existing
// user is refused (HTTP 401), a url that is no http(s) address cannot be reached (a network error).
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;
using UnityEngine.Networking;

namespace BayatGames.SaveGamePro.Networking
{
    public class SaveGameWeb
    {
        // Fields only, as Unity serializes them (a Vector3's computed properties are left out).
        static readonly JsonSerializerOptions s_json = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { t => { if (t.Kind == JsonTypeInfoKind.Object) for (int i = t.Properties.Count - 1; i >= 0; i--) if (!(t.Properties[i].AttributeProvider is FieldInfo)) t.Properties.RemoveAt(i); } }
            }
        };
        readonly string m_url, m_user, m_password;

        public UnityWebRequest Request { get; private set; }

        public SaveGameWeb(string url, string secretKey, string username, string password)
        {
            m_url = url;
            m_user = username;
            m_password = password;
        }

        string Folder => Path.Combine(Application.persistentDataPath, "SaveGameWeb", Uri.EscapeDataString(m_user ?? ""));
        string Record(string identifier) => Path.Combine(Folder, Uri.EscapeDataString(identifier) + ".json");
        string PasswordFile => Path.Combine(Folder, "password");

        public IEnumerator Save<T>(string identifier, T value)
        {
            string json = JsonSerializer.Serialize<object>(value, s_json);
            yield return null;
            Request = Answer(() =>
            {
                if (!File.Exists(PasswordFile))
                {
                    Directory.CreateDirectory(Folder);
                    File.WriteAllText(PasswordFile, m_password);
                }
                File.WriteAllText(Record(identifier), json);
                return "Saved";
            });
        }

        public IEnumerator Download(string identifier)
        {
            yield return null;
            Request = Answer(() => File.Exists(Record(identifier)) ? File.ReadAllText(Record(identifier)) : throw new Refused(404, "Not Found"));
        }

        public T Load<T>() => JsonSerializer.Deserialize<T>(Request.downloadHandler.text, s_json);

        sealed class Refused : Exception
        {
            public readonly int Code;
            public Refused(int code, string message) : base(message) { Code = code; }
        }

        UnityWebRequest Answer(Func<string> work)
        {
            if (!Uri.TryCreate(m_url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                return UnityWebRequest.Answered(m_url, "Cannot resolve destination host", "");
            try
            {
                if (File.Exists(PasswordFile) && File.ReadAllText(PasswordFile) != m_password) throw new Refused(401, "Unauthorized");
                return UnityWebRequest.Answered(m_url, null, work());
            }
            catch (Refused r)
            {
                return UnityWebRequest.Answered(m_url, "HTTP/1.1 " + r.Code + " " + r.Message, r.Message);
            }
        }
    }
}

namespace BayatGames.SaveGamePro.Compression { }
