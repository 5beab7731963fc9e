using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.World
{
    // J02 LoadLevel, J61 teleports and portals.
    public class LevelTests : WorldTest
    {
        [Fact]
        public void LoadLevelWithDiscoDisconnectsFirstThenLoadsTheLevel()
        {
            EnterNewRoom();
            Host.Scenes.Add("Bosque");
            Host.RegisterResource("Loading Screens/Stock_Style_Virtual", Host.MakePrefab(() =>
            {
                var s = new GameObject("style", typeof(LO_LoadingScreen));
                s.GetComponent<LO_LoadingScreen>().progressBar = Part<Slider>("bar", s.transform);
                return s;
            }));
            Part<LO_LoadScene>("Looader Manager(Clone)").gameObject.AddComponent<LO_SelectStyle>();
            PlayerPrefs.SetString("IrRoom", "X");
            var button = Lay<LoadLevel>(l => Host.Set(l, "Disco", true));
            button.LoadLev("Bosque");
            Assert.Equal(ClientState.Disconnected, PhotonNetwork.connectionStateDetailed);
            Assert.Equal("", PlayerPrefs.GetString("IrRoom"));
            Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Bosque"));
        }
    }
}
