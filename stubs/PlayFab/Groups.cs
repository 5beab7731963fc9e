// Stand-in for PlayFab (its groups API): groups are kept for the run; CreateGroup refuses an empty or taken name.
// Answered on a later frame, as the client API is. Forgotten on Host.Reset.
using System;
using System.Collections.Generic;
using PlayFab.GroupsModels;
using StandIns;
using UnityEngine;

namespace PlayFab.GroupsModels
{
    public class CreateGroupRequest { public string GroupName; }
    public class CreateGroupResponse { public string GroupName; }
}

namespace PlayFab
{
    public static class PlayFabGroupsAPI
    {
        static readonly HashSet<string> s_groups = new HashSet<string>();
        static readonly bool s_hooked = Hook();
        static bool Hook() { Host.Resetting += s_groups.Clear; return true; }

        public static void CreateGroup(CreateGroupRequest request, Action<CreateGroupResponse> resultCallback, Action<PlayFabError> errorCallback)
        {
            _ = s_hooked;
            string name = request.GroupName;
            string refused = string.IsNullOrEmpty(name) ? "Invalid input parameters" : !s_groups.Add(name) ? "Group name not available" : null;
            Later.Post(() =>
            {
                if (refused == null) resultCallback?.Invoke(new CreateGroupResponse { GroupName = name });
                else errorCallback?.Invoke(new PlayFabError { ApiEndpoint = "/Group/CreateGroup", ErrorMessage = refused });
            });
        }
    }
}
