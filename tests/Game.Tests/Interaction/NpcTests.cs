using UnityEngine;
using Xunit;

namespace Game.Tests.Interaction
{
    // J62: NPC spawner (and AgentWalkScript).
    public class NpcTests : EngineTest
    {
        static AISpawner Spawner(int points, int max)
        {
            var parent = new GameObject("SpawnPoints");
            for (int i = 0; i < points; i++) new GameObject("p" + i).transform.SetParent(parent.transform);
            var npc = Host.MakePrefab(() => new GameObject("Penguin", typeof(PenguinAI)));
            return Lay<AISpawner>(s => { s.AIToSpawn = npc; s.SpawnPointsNum = points; s.MaxAI = max; s.StartTime = 0.5f; s.SpawnRate = 1f; });
        }

        [Fact]
        public void InitSpawnsUpToMaxAiEverySpawnRateAndStopRemovesThem()
        {
            var spawner = Spawner(3, 2);
            spawner.Init();
            Host.Frames(20);
            Assert.Empty(Object.FindObjectsOfType<PenguinAI>());
            Host.Frames(20);
            Assert.Single(Object.FindObjectsOfType<PenguinAI>());
            Host.Frames(180);
            Assert.Equal(2, Object.FindObjectsOfType<PenguinAI>().Length);
            spawner.Stop();
            Host.Frame();
            Assert.Empty(Object.FindObjectsOfType<PenguinAI>());
        }

        [Fact]
        public void InitAfterStopSpawnsAgain()
        {
            var spawner = Spawner(1, 1);
            spawner.Init();
            Host.Frames(60);
            spawner.Stop();
            spawner.Init();
            Host.Frames(60);
            Assert.Single(Object.FindObjectsOfType<PenguinAI>());
        }
    }
}
