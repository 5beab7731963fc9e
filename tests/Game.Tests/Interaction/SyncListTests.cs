using System.Linq;
using ObjectSynchronizer;
using Xunit;

namespace Game.Tests.Interaction
{
    // J64: synced lists.
    public class SyncListTests
    {
        [Fact]
        public void TheLoggedChangesReplayedOnAnotherListGiveTheSameContents()
        {
            var a = new StringSyncList();
            // Every kind of change is logged. The expected end state is y, z, x, A, w.
            a.AddRange(new[] { "a", "b", "c", "d", "e" });
            a.Insert(1, "x");
            a[0] = "A";
            a.Remove("c");
            a.RemoveAll(s => s == "b" || s == "e");
            a.InsertRange(2, new[] { "y", "z" });
            a.Reverse();
            a.Reverse(1, 2);
            a.RemoveRange(0, 1);
            a.Add("w");
            ISyncList b = new StringSyncList();
            b.ApplyIncomingChanges(a.Changes.ToArray(), false);
            Assert.Equal(a, (StringSyncList)b);
        }

        [Fact]
        public void ATargetedSyncAppliesOnlyTheEntriesNotYetReceived()
        {
            var a = new IntSyncList { 1, 2 };
            var b = new IntSyncList();
            // With true, entries already applied are skipped, so the second replay gives 1, 2, 3
            // rather than 1, 2, 1, 2, 3.
            b.ApplyIncomingChanges(a.Changes.ToArray(), true);
            a.Add(3);
            b.ApplyIncomingChanges(a.Changes.ToArray(), true);
            Assert.Equal(new[] { 1, 2, 3 }, b);
        }
    }
}
