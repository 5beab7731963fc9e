using System.Collections.Generic;

namespace ObjectSynchronizer
{
    /// <summary>
    /// A list whose changes are logged so that another copy can replay them.
    /// </summary>
    public interface ISyncList
    {
        List<SyncListChange> Changes { get; }
        void ApplyIncomingChanges(SyncListChange[] _changeLog, bool _wasTargeted);
    }
}
