// Stand-in for PlayFab (a sign-in and game-data web service; its client API): a plain in-process service.
// Accounts (username, password, email, id, display name, user data, friends) are kept for the run; one player
// is signed in at a time. Every call is answered on a later frame, as a web answer is. Only the calls the
// project's files make. Forgotten on Host.Reset.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using StandIns;
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// Accounts live in a static list and the signed-in account in one static field, and
    /// Host.Resetting clears both. Every client call goes through Answer, which runs the work at
    /// once and posts the success or error callback to a later frame. TitleId is never read here,
    /// whereas the PlayFab SDK needs it set before any call.
    /// </summary>
    public static class PlayFabSettings
    {
        public static string TitleId { get; set; }
    }

    public class PlayFabError
    {
        public string ApiEndpoint;
        public string ErrorMessage;
        public string GenerateErrorReport() => ApiEndpoint + ": " + ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        sealed class Account
        {
            public string Id, Username, Password, DisplayName;
            public readonly Dictionary<string, string> Data = new Dictionary<string, string>();
            public readonly List<Account> Friends = new List<Account>();
        }
        sealed class Refused : Exception { public Refused(string m) : base(m) { } }

        static readonly List<Account> s_accounts = new List<Account>();
        static Account s_player;
        static readonly bool s_hooked = Hook();
        static bool Hook() { Host.Resetting += () => { s_accounts.Clear(); s_player = null; }; return true; }

        /// <summary>
        /// Because the work runs before Later.Post, a change such as a new sign-in is seen by other
        /// calls before its callback arrives. Only a Refused throw becomes the error; any other
        /// exception reaches the caller at once.
        /// </summary>
        static void Answer<T>(string api, Func<T> work, Action<T> ok, Action<PlayFabError> fail)
        {
            _ = s_hooked;
            T result = default;
            PlayFabError error = null;
            try { result = work(); }
            catch (Refused r) { error = new PlayFabError { ApiEndpoint = "/Client/" + api, ErrorMessage = r.Message }; }
            Later.Post(() => { if (error == null) ok?.Invoke(result); else fail?.Invoke(error); });
        }
        static Account Player => s_player ?? throw new Refused("Must be logged in to call this method");
        static Account Find(string username) =>
            s_accounts.FirstOrDefault(a => string.Equals(a.Username, username, StringComparison.OrdinalIgnoreCase));
        static Account Named(string username) => Find(username) ?? throw new Refused("User not found");

        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("RegisterPlayFabUser", () =>
            {
                // Only an empty username or password is refused, and Email is ignored; PlayFab
                // also enforces length rules on both.
                if (string.IsNullOrEmpty(request.Username) || string.IsNullOrEmpty(request.Password)) throw new Refused("Invalid input parameters");
                if (Find(request.Username) != null) throw new Refused("Username not available");
                var a = new Account { Id = (s_accounts.Count + 0x1A2B3C).ToString("X16"), Username = request.Username, Password = request.Password };
                s_accounts.Add(a);
                s_player = a;
                return new RegisterPlayFabUserResult { PlayFabId = a.Id, Username = a.Username };
            }, resultCallback, errorCallback);

        public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("LoginWithPlayFab", () =>
            {
                var a = Named(request.Username);
                if (a.Password != request.Password) throw new Refused("Invalid username or password");
                s_player = a;
                return new LoginResult { PlayFabId = a.Id };
            }, resultCallback, errorCallback);

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("GetUserData", () => new GetUserDataResult
            {
                Data = Player.Data.Where(p => request.Keys == null || request.Keys.Contains(p.Key))
                    .ToDictionary(p => p.Key, p => new UserDataRecord { Value = p.Value })
            }, resultCallback, errorCallback);

        /// <summary>Sets each key; a null value removes it.</summary>
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("UpdateUserData", () =>
            {
                var data = Player.Data;
                foreach (var p in request.Data) { if (p.Value == null) data.Remove(p.Key); else data[p.Key] = p.Value; }
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("UpdateUserTitleDisplayName", () =>
            {
                if (string.IsNullOrEmpty(request.DisplayName)) throw new Refused("Invalid input parameters");
                Player.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult();
            }, resultCallback, errorCallback);

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("GetAccountInfo", () =>
            {
                var me = Player;
                var a = request.Username == null ? me : Named(request.Username);
                return new GetAccountInfoResult { AccountInfo = new UserAccountInfo { PlayFabId = a.Id, Username = a.Username } };
            }, resultCallback, errorCallback);

        public static void ReportPlayer(ReportPlayerClientRequest request, Action<ReportPlayerClientResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("ReportPlayer", () =>
            {
                if (Player != null && !s_accounts.Any(a => a.Id == request.ReporteeId)) throw new Refused("User not found");
                return new ReportPlayerClientResult();
            }, resultCallback, errorCallback);

        public static void AddFriend(AddFriendRequest request, Action<AddFriendResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("AddFriend", () =>
            {
                var me = Player;
                var friend = Named(request.FriendUsername);
                if (friend == me || me.Friends.Contains(friend)) throw new Refused("Users are already friends");
                me.Friends.Add(friend);
                return new AddFriendResult();
            }, resultCallback, errorCallback);

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Answer("GetFriendsList", () => new GetFriendsListResult
            {
                Friends = Player.Friends.Select(f => new ClientModels.FriendInfo { FriendPlayFabId = f.Id, Username = f.Username }).ToList()
            }, resultCallback, errorCallback);
    }
}
