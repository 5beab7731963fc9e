using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Game.Tests.Interaction
{
    // J62: NPC and spawner.
    public class NpcTests : InteractionTest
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

        [Fact]
        public void TheMastersNpcChasesAndSwingsAtAPlayerThenReturnsToItsSpawnAndPatrols()
        {
            EnterNewRoom();
            var target = new GameObject("Juan") { tag = "Player" };
            target.transform.position = new Vector3(4, 0, 0);
            var npc = Lay<AgentWalkScript>(a => { a.TargetTag = new[] { "Player" }; a.gameObject.AddComponent<PhotonView>(); a.gameObject.AddComponent<Animator>(); a.gameObject.AddComponent<NavMeshAgent>(); }, "Pinguino");
            var anim = npc.GetComponent<Animator>();

            Assert.True(Host.RunUntil(() => anim.GetInteger("stat") == 5));
            Assert.Same(target, npc.ObjectTarget);
            Assert.InRange(Vector3.Distance(npc.transform.position, target.transform.position), 1f, 1.5f);
            Assert.Equal(1f, Vector3.Dot(npc.transform.forward, Vector3.right), 3);
            Assert.True(Host.RunUntil(() => Host.Log.Contains("Pinguino_Attacking!!!")));

            target.transform.position = new Vector3(30, 0, 0);
            Assert.True(Host.RunUntil(() => npc.backSpawn));
            Assert.True(Host.RunUntil(() => npc.ObjectTarget == null));
            Assert.InRange(npc.transform.position.magnitude, 0f, 5f);
            Host.Frames(2);
            Assert.Equal(1, anim.GetInteger("stat"));
        }
    }
}
