// Stand-in for PlayFab (a sign-in and game-data web service): the request and result models of its client API,
// only the fields the project's files and the SaveGamePro stand-in use.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithPlayFabRequest { public string Username, Password; }
    public class LoginResult { public string PlayFabId; }
    public class RegisterPlayFabUserRequest { public string Username, Password, Email; }
    public class RegisterPlayFabUserResult { public string PlayFabId, Username; }
    public class GetUserDataRequest { public List<string> Keys; }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
    public class UserDataRecord { public string Value; }
    public class UpdateUserDataRequest { public Dictionary<string, string> Data; }
    public class UpdateUserDataResult { }
    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { }
    public class GetAccountInfoRequest { public string Username; }
    public class GetAccountInfoResult { public UserAccountInfo AccountInfo; }
    public class UserAccountInfo { public string PlayFabId, Username; }
    public class ReportPlayerClientRequest { public string ReporteeId, Comment; }
    public class ReportPlayerClientResult { }
    public class AddFriendRequest { public string FriendUsername; }
    public class AddFriendResult { }
    public class GetFriendsListRequest { }
    public class GetFriendsListResult { public List<FriendInfo> Friends; }
    /// <summary>PlayFab's friend entry (the project has a global FriendInfo of its own).</summary>
    public class FriendInfo { public string FriendPlayFabId, Username; }
}
