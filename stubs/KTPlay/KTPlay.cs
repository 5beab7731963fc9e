// Stand-in for the KTPlay SDK (a social and rewards service) and its demo's log helper: a plain in-process
// stand-in with the calls the project's files make. Sign-in answers on a later frame; the rewards delegate is
// kept and called when the host dispatches a reward (KTPlayHost). Forgotten on Host.Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

public class KTUser
{
    public string userId;
    /// <summary>The player's picture URL; empty until one is set.</summary>
    public string headerUrl = string.Empty;
}

public class KTError { }

public static class KTAccountManager
{
    public delegate void KTLoginWithGameUserDelegate(KTUser user, KTError error);
    internal static KTUser s_account;

    public static void Logout() => s_account = null;
    public static bool isLoggedIn() => s_account != null;
    public static KTUser CurrentAccount() => s_account;

    public static void LoginWithGameUser(string gameUserId, KTLoginWithGameUserDelegate callback)
    {
        KTPlayHost.Hooked();
        var user = new KTUser { userId = gameUserId };
        s_account = user;
        Later.Post(() => callback?.Invoke(user, null));
    }
}

public class KTPlayRewardsItem
{
    public string name, typeId;
    public long value;
}

public class KTPlayReward
{
    public ArrayList items = new ArrayList();
}

public static class KTPlay
{
    internal static Action<KTPlayReward> s_onRewards;

    /// <summary>Notifications have no output here.</summary>
    public static void SetNotificationEnabled(bool enabled) { }
    public static void SetDidDispatchRewardsDelegate(Action<KTPlayReward> onRewards) { KTPlayHost.Hooked(); s_onRewards = onRewards; }
    public static void ShareImageToKT(string imagePath, string title, string description)
    {
        KTPlayHost.Hooked();
        KTPlayHost.Shares.Add((imagePath, title, description));
    }
}

public static class KTPlayExample
{
    public static void Log(string message) => Debug.Log(message);
}

/// <summary>Stand-in only: the service's side, played by the host.</summary>
public static class KTPlayHost
{
    /// <summary>Images shared with ShareImageToKT, in order.</summary>
    public static readonly List<(string path, string title, string description)> Shares = new List<(string, string, string)>();
    static readonly bool s_hooked = Hook();
    static bool Hook() { Host.Resetting += () => { KTAccountManager.s_account = null; KTPlay.s_onRewards = null; Shares.Clear(); }; return true; }
    internal static void Hooked() => _ = s_hooked;

    /// <summary>The service hands the player a reward of these items: the game's delegate gets it on a later frame.</summary>
    public static void DispatchRewards(params KTPlayRewardsItem[] items)
    {
        var reward = new KTPlayReward();
        reward.items.AddRange(items);
        Later.Post(() => KTPlay.s_onRewards?.Invoke(reward));
    }
}

namespace KTPlayMiniJSON { }
