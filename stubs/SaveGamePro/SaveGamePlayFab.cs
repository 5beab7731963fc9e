// Stand-in for Bayat SaveGamePro (a save library): its PlayFab saver, a small working replacement. Save<T>
// writes the value as JSON into the signed-in account's PlayFab user data under the identifier; Download
// fetches it; Load<T> reads back what was downloaded. Only what the project's files use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using PlayFab;
using PlayFab.ClientModels;

namespace BayatGames.SaveGamePro.Networking
{
    public class SaveGamePlayFab
    {
        static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

        public Action<UpdateUserDataResult> saveResultCallback;
        public Action<PlayFabError> saveErrorCallback;
        public Action<GetUserDataResult> downloadResultCallback;
        public Action<PlayFabError> downloadErrorCallback;
        string m_downloaded;

        public IEnumerator Save<T>(string identifier, T value)
        {
            bool done = false;
            var request = new UpdateUserDataRequest { Data = new Dictionary<string, string> { [identifier] = JsonSerializer.Serialize(value, s_json) } };
            PlayFabClientAPI.UpdateUserData(request,
                r => { done = true; saveResultCallback?.Invoke(r); },
                e => { done = true; saveErrorCallback?.Invoke(e); });
            while (!done) yield return null;
        }

        /// <summary>An identifier the account never saved fails with "The given identifier does not exists.".</summary>
        public IEnumerator Download(string identifier)
        {
            bool done = false;
            PlayFabClientAPI.GetUserData(new GetUserDataRequest { Keys = new List<string> { identifier } },
                r =>
                {
                    done = true;
                    if (r.Data.TryGetValue(identifier, out var record))
                    {
                        m_downloaded = record.Value;
                        downloadResultCallback?.Invoke(r);
                    }
                    else downloadErrorCallback?.Invoke(new PlayFabError { ErrorMessage = "The given identifier does not exists." });
                },
                e => { done = true; downloadErrorCallback?.Invoke(e); });
            while (!done) yield return null;
        }

        public T Load<T>() => Load(default(T));
        public T Load<T>(T defaultValue) => m_downloaded == null ? defaultValue : JsonSerializer.Deserialize<T>(m_downloaded, s_json);
    }
}

namespace BayatGames.SaveGamePro { }
