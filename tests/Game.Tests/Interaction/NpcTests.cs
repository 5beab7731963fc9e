/*
 * Tests AISpawner and the NPC walk script. Spawners builds spawn points and a penguin prefab, then
 * lays spawners with a 0.5 s start delay, a 1 s spawn rate and offsets 100 m apart. Init starts
 * spawning and Stop removes the spawned NPCs. The chase tests enter a room first, then move a
 * "Player"-tagged target near an NPC and away from it. They watch its Animator "stat" integer,
 * ObjectTarget and backSpawn flag as it chases, attacks, returns home and patrols.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Game.Tests.Interaction
{
    // J62: NPC and spawner.
    public class NpcTests : InteractionTest
    {
        /// <summary><paramref name="count"/> spawners of one NPC prefab over the scene's spawn points, 100 m apart.</summary>
        static AISpawner[] Spawners(int points, int max, int count = 1)
        {
            // Spawn points are the children of "SpawnPoints", and SpawnPointsNum is set to their
            // count.
            var parent = new GameObject("SpawnPoints");
            for (int i = 0; i < points; i++) new GameObject("p" + i).transform.SetParent(parent.transform);
            var npc = Host.MakePrefab(() =>
            {
                var n = new GameObject("Pinguino", typeof(PenguinAI), typeof(PhotonView), typeof(Animator), typeof(NavMeshAgent));
                // The NPCs chase objects tagged "Player".
                n.AddComponent<AgentWalkScript>().TargetTag = new[] { "Player" };
                return n;
            });
            // Each spawner is offset 100*i on x (the second sits at x=100), keeping one spawner's
            // NPCs far from the other's.
            return Enumerable.Range(0, count).Select(i => Lay<AISpawner>(s => { s.AIToSpawn = npc; s.SpawnPointsNum = points; s.MaxAI = max; s.StartTime = 0.5f; s.SpawnRate = 1f; s.SpawnOffset = new Vector3(100 * i, 0, 0); })).ToArray();
        }

        [Fact]
        public void InitSpawnsUpToMaxAiEverySpawnRateAndStopRemovesThem()
        {
            var spawner = Spawners(3, 2)[0];
            spawner.Init();
            // No NPC appears before the start delay, one appears after it, and after more frames
            // there are two, the MaxAI cap, even with three points.
            Host.Frames(20);
            Assert.Empty(Object.FindObjectsOfType<PenguinAI>());
            Host.Frames(20);
            Assert.Single(Object.FindObjectsOfType<PenguinAI>());
            Host.Frames(180);
            Assert.Equal(2, Object.FindObjectsOfType<PenguinAI>().Length);
            spawner.Stop();
            Host.Frame();
            // Stop removes the spawned NPCs within one frame.
            Assert.Empty(Object.FindObjectsOfType<PenguinAI>());
        }

        [Fact]
        public void InitAfterStopSpawnsAgain()
        {
            var spawner = Spawners(1, 1)[0];
            spawner.Init();
            Host.Frames(60);
            spawner.Stop();
            spawner.Init();
            Host.Frames(60);
            // A second Init after Stop spawns again, up to the same MaxAI of 1.
            Assert.Single(Object.FindObjectsOfType<PenguinAI>());
        }

        [Fact]
        public void TheMastersNpcChasesAndSwingsAtAPlayerNearItThenReturnsToItsSpawnAndPatrols()
        {
            // The NPC behaviour under test is the room master's, so a room is entered before
            // spawning.
            EnterNewRoom();
            foreach (var s in Spawners(1, 1, 2)) s.Init();
            Assert.True(Host.RunUntil(() => Object.FindObjectsOfType<AgentWalkScript>().Length == 2));
            // Sorted by x, index 0 is the NPC from the spawner at offset 0 and index 1 the one 100
            // m away.
            var npcs = Object.FindObjectsOfType<AgentWalkScript>().OrderBy(a => a.transform.position.x).ToArray();
            var npc = npcs[0];
            var anim = npc.GetComponent<Animator>();
            var home = npc.transform.position;
            var target = new GameObject("Juan") { tag = "Player" };
            // The target is placed 4 m to the +x side of the NPC, within chase reach.
            target.transform.position = home + new Vector3(4, 0, 0);

            // The test waits for stat 5, alongside the attack log line. Meanwhile the far NPC
            // stays at 0 or 1.
            Assert.True(Host.RunUntil(() => anim.GetInteger("stat") == 5));
            Assert.InRange(npcs[1].GetComponent<Animator>().GetInteger("stat"), 0, 1); // the far one patrols
            Assert.Same(target, npc.ObjectTarget);
            // The NPC stops 1 to 1.5 m from the target and faces it along +x, so the dot product
            // of its forward with right is 1.
            Assert.InRange(Vector3.Distance(npc.transform.position, target.transform.position), 1f, 1.5f);
            Assert.Equal(1f, Vector3.Dot(npc.transform.forward, Vector3.right), 3);
            Assert.True(Host.RunUntil(() => Host.Log.Contains("Pinguino(Clone)_Attacking!!!")));

            // Moving the target 30 m away makes the NPC give up the chase and head back.
            target.transform.position = home + new Vector3(30, 0, 0);
            Assert.True(Host.RunUntil(() => npc.backSpawn));
            Assert.True(Host.RunUntil(() => npc.ObjectTarget == null));
            // Back within 5 m of home, the NPC has dropped its target, and two frames later "stat"
            // is 1.
            Assert.InRange(Vector3.Distance(npc.transform.position, home), 0f, 5f);
            Host.Frames(2);
            Assert.Equal(1, anim.GetInteger("stat"));
        }

        [Fact]
        public void AnNpcWhoseTargetIsDestroyedOnTheWayBackPatrolsAgain()
        {
            EnterNewRoom();
            Spawners(1, 1)[0].Init();
            Assert.True(Host.RunUntil(() => Object.FindObjectOfType<AgentWalkScript>() != null));
            var npc = Object.FindObjectOfType<AgentWalkScript>();
            var target = new GameObject("Juan") { tag = "Player" };
            target.transform.position = npc.transform.position + new Vector3(4, 0, 0);
            Assert.True(Host.RunUntil(() => npc.ObjectTarget == target));
            target.transform.position += new Vector3(30, 0, 0);
            Assert.True(Host.RunUntil(() => npc.backSpawn));
            // Destroying the target while backSpawn is set must still end the return and resume
            // patrol.
            Object.Destroy(target);
            Assert.True(Host.RunUntil(() => !npc.backSpawn));
            Host.Frames(2);
            Assert.Equal(1, npc.GetComponent<Animator>().GetInteger("stat"));
        }
    }
}
