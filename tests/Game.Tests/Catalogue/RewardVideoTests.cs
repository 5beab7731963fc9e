using System.Collections.Generic;
using Game.Tests.Accounts;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Game.Tests.Catalogue
{
    // The gems video beside the signed-in player's "CHAT" object.
    public class RewardVideoTests : AccountTest
    {
        static RewardVideo Video() => Lay<RewardVideo>(v => Host.Set(Host.Set(v, "BotonClick", Window("Ver")), "VentanaRecompensa", Window("Recompensa")));

        static bool Shows(RewardVideo v, string field) => Host.Get<GameObject>(v, field).activeSelf;

        // J120: the ad loads at Start and its button shows; watching it credits 30 gems, reports achievements 8
        // and 9, shows the reward window, and the next ad loads.
        [Fact]
        public void WatchingTheAdCredits30Gems()
        {
            var s = Registered();
            var done = new List<string>();
            UnnyNet.UnnyNetBase.m_OnAchievementCompleted += p => done.Add(p["ach_id"]);
            Host.AdUnits["YOUR_AD_UNIT_ID"] = new Reward { Type = "gems", Amount = 30 };
            var v = Video();
            Assert.True(Host.RunUntil(() => Shows(v, "BotonClick"), 200));
            int gems = s.Guardado.MisDatos.Coins[1];

            v.ShowInterstitial();
            Assert.Equal(gems + 30, s.Guardado.MisDatos.Coins[1]);
            Assert.True(Shows(v, "VentanaRecompensa"));
            Assert.False(Shows(v, "BotonClick"));
            Assert.True(Host.RunUntil(() => done.Contains("8") && done.Contains("9")));
            Assert.True(Host.RunUntil(() => Shows(v, "BotonClick"), 200));
        }

        // With no ad to show the button stays hidden and pressing it grants nothing.
        [Fact]
        public void NoAdGrantsNothing()
        {
            var s = Registered();
            var v = Video();
            Host.Frames(3, 1f);
            Assert.False(Shows(v, "BotonClick"));
            int gems = s.Guardado.MisDatos.Coins[1];
            v.ShowInterstitial();
            Host.Frames(3, 1f);
            Assert.Equal(gems, s.Guardado.MisDatos.Coins[1]);
            Assert.False(Shows(v, "VentanaRecompensa"));
        }
    }
}
