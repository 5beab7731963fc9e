// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): rewarded video ads, through RewardedAd and the
// older RewardBasedVideoAd singleton. An ad unit has ads only when the host lists it in Host.AdUnits with the
// reward its ads grant. A request is answered on a later frame: loaded, or failed with "No fill". Show on a
// loaded ad raises opening, the reward and closing, and uses the ad up; nothing else grants a reward.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdErrorEventArgs : EventArgs { public string Message { get; set; } }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

    public class RewardedAd
    {
        readonly string m_adUnitId;
        readonly AdSlot m_slot = new AdSlot();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;
        public event EventHandler<Reward> OnUserEarnedReward;
        public event EventHandler<EventArgs> OnAdClosed;

        public RewardedAd(string adUnitId) { m_adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) =>
            m_slot.Load(m_adUnitId, () => OnAdLoaded?.Invoke(this, EventArgs.Empty), m => OnAdFailedToLoad?.Invoke(this, new AdErrorEventArgs { Message = m }));

        public bool IsLoaded() => m_slot.Ad != null;

        public void Show()
        {
            Reward reward = m_slot.Take();
            if (reward == null) { OnAdFailedToShow?.Invoke(this, new AdErrorEventArgs { Message = "The ad is not loaded" }); return; }
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnUserEarnedReward?.Invoke(this, reward);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd s_instance;
        readonly AdSlot m_slot = new AdSlot();

        public static RewardBasedVideoAd Instance => s_instance ??= new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        // No ad here opens another app.
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        public void LoadAd(AdRequest request, string adUnitId) =>
            m_slot.Load(adUnitId, () => OnAdLoaded?.Invoke(this, EventArgs.Empty), m => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = m }));

        public bool IsLoaded() => m_slot.Ad != null;

        public void Show()
        {
            Reward reward = m_slot.Take();
            if (reward == null) return;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, reward);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    // One ad place: the last request, answered on a later frame, and the ad (its reward) it loaded.
    sealed class AdSlot
    {
        int m_request;
        public Reward Ad { get; private set; }

        public void Load(string adUnitId, Action loaded, Action<string> failed)
        {
            int request = ++m_request;
            Ad = null;
            StandIns.Later.Post(() =>
            {
                if (request != m_request) return;
                if (Host.AdUnits.TryGetValue(adUnitId ?? "", out Reward r)) { Ad = new Reward { Type = r.Type, Amount = r.Amount }; loaded(); }
                else failed("No fill");
            });
        }

        public Reward Take() { Reward r = Ad; Ad = null; return r; }
    }
}

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>The ad units that have ads, each with the reward its ads grant. None unless the host adds them.</summary>
        public static readonly Dictionary<string, GoogleMobileAds.Api.Reward> AdUnits = AdsReset();

        static Dictionary<string, GoogleMobileAds.Api.Reward> AdsReset()
        {
            Resetting += () => { AdUnits.Clear(); GoogleMobileAds.Api.RewardBasedVideoAd.s_instance = null; };
            return new Dictionary<string, GoogleMobileAds.Api.Reward>();
        }
    }
}
