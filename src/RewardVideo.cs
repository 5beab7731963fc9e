using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

/// <summary>
/// Loads a rewarded ad. A poll every two seconds shows the button only while an ad is loaded.
/// </summary>
public class RewardVideo : MonoBehaviour
{
    [SerializeField] GameObject BotonClick;
    [SerializeField] GameObject VentanaRecompensa;
    [SerializeField] GameObject VentanaNoRecompensa;
    RewardedAd rewardedAd;
    /// <summary>
    /// Seconds left until the next check of IsLoaded.
    /// </summary>
    private float TiempoAgain = 2f;
    // Start is called before the first frame update
    void Start()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";

        this.rewardedAd = new RewardedAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.rewardedAd.OnAdLoaded += HandleRewardedAdLoaded;
        // Called when an ad request failed to load.
        this.rewardedAd.OnAdFailedToLoad += HandleRewardedAdFailedToLoad;
        // Called when an ad is shown.
        this.rewardedAd.OnAdOpening += HandleRewardedAdOpening;
        // Called when an ad request failed to show.
        this.rewardedAd.OnAdFailedToShow += HandleRewardedAdFailedToShow;
        // Called when the user should be rewarded for interacting with the ad.
        this.rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        // Called when the ad is closed.
        this.rewardedAd.OnAdClosed += HandleRewardedAdClosed;

         // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded ad with the request.
        this.rewardedAd.LoadAd(request);

    }
    public void HandleRewardedAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardedAdLoaded event received");
    }

    public void HandleRewardedAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardedAdFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardedAdOpening(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardedAdOpening event received");
    }

    public void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardedAdFailedToShow event received with message: " + args.Message);
    }


    public void HandleRewardedAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardedAdClosed event received");
    }

    public void HandleUserEarnedReward(object sender, Reward args)
    {
        // Runs once for each earned reward. It grants coins through SistemaGuardado and reports
        // achievement ids 8 and 9 with one step each.
        GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(1,30,true,false);
        UnnyNet.UnnyNet.ReportAchievements(8,1,null);
        UnnyNet.UnnyNet.ReportAchievements(9,1,null);
        this.VentanaRecompensa.SetActive(true);
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardedAdRewarded event received for "
                        + amount.ToString() + " " + type);
    }
    /// <summary>
    /// A RewardedAd is used only once, so this makes a new instance and attaches the handlers to
    /// it.
    /// </summary>
    void RecargarAds()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";

        this.rewardedAd = new RewardedAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.rewardedAd.OnAdLoaded += HandleRewardedAdLoaded;
        // Called when an ad request failed to load.
        this.rewardedAd.OnAdFailedToLoad += HandleRewardedAdFailedToLoad;
        // Called when an ad is shown.
        this.rewardedAd.OnAdOpening += HandleRewardedAdOpening;
        // Called when an ad request failed to show.
        this.rewardedAd.OnAdFailedToShow += HandleRewardedAdFailedToShow;
        // Called when the user should be rewarded for interacting with the ad.
        this.rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        // Called when the ad is closed.
        this.rewardedAd.OnAdClosed += HandleRewardedAdClosed;

         // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded ad with the request.
        this.rewardedAd.LoadAd(request);
    }
    // Update is called once per frame
    void Update()
    {
        // Counts down in real frame time, so the check runs every 2 s whatever the frame rate
        // (about every 120 frames at 60 fps).
        TiempoAgain -= Time.deltaTime;
        if (TiempoAgain < 0)
        {
            if (rewardedAd.IsLoaded())
            {
                BotonClick.SetActive(true);
            }
            else
            {
                BotonClick.SetActive(false);
            }
            TiempoAgain = 2f;
        }
    }
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }


    /// <summary>
    /// Reloads straight after Show so the next ad starts loading. The ad being shown keeps its own
    /// handlers, so its reward still arrives after the field is replaced. The button stays hidden
    /// until the poll finds a loaded ad.
    /// </summary>
    public void ShowInterstitial()
    {
        if (rewardedAd.IsLoaded())
        {
            rewardedAd.Show();
            RecargarAds();
            BotonClick.SetActive(false);
        }
        else
        {
            RecargarAds();
            BotonClick.SetActive(false);
        }
    }
}
