/*
 * Records edits to a list as a sequence of change entries so another peer can replay them. It also
 * lets Vector2, Quaternion and Color values pass through a formatter as named float fields.
 * SyncList<T> hides each mutating List<T> member with a version that appends a SyncListChange to
 * changeLog and then calls the base member. ApplyIncomingChanges replays an incoming array through
 * base members, so replayed edits are not logged a second time. The typed subclasses at the end
 * give closed, non-generic SyncList types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.IO.Compression;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ObjectSynchronizer
{
    [SyncSerializationSurrogate(typeof(Vector2))]
    public class Vector2SerializationSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(System.Object _obj, SerializationInfo _info, StreamingContext _context)
        {
            Vector2 v = (Vector2)_obj;
            _info.AddValue("x", v.x);
            _info.AddValue("y", v.y);
        }

        public System.Object SetObjectData(System.Object _obj, SerializationInfo _info, StreamingContext _context, ISurrogateSelector _selector)
        {
            // Vector2 is a struct, so the cast unboxes a copy. The edited copy is assigned back to
            // _obj and returned, and it is the return value, not the passed-in object, that
            // carries the result.
            Vector2 v = (Vector2)_obj;
            v.x = (float)_info.GetValue("x", typeof(float));
            v.y = (float)_info.GetValue("y", typeof(float));
            _obj = v;
            return _obj;
        }
    }

    [SyncSerializationSurrogate(typeof(Quaternion))]
    public class QuaternionSerializationSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(System.Object _obj, SerializationInfo _info, StreamingContext _context)
        {
            Quaternion q = (Quaternion)_obj;
            _info.AddValue("x", q.x);
            _info.AddValue("y", q.y);
            _info.AddValue("z", q.z);
            _info.AddValue("w", q.w);
        }

        public System.Object SetObjectData(System.Object _obj, SerializationInfo _info, StreamingContext _context, ISurrogateSelector _selector)
        {
            // Follows the Vector2 pattern: edit an unboxed copy and return it reboxed, with all
            // four components including w.
            Quaternion q = (Quaternion)_obj;
            q.x = (float)_info.GetValue("x", typeof(float));
            q.y = (float)_info.GetValue("y", typeof(float));
            q.z = (float)_info.GetValue("z", typeof(float));
            q.w = (float)_info.GetValue("w", typeof(float));
            _obj = q;
            return _obj;
        }
    }

    [SyncSerializationSurrogate(typeof(Color))]
    public class ColorSerializationSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(System.Object _obj, SerializationInfo _info, StreamingContext _context)
        {
            _info.AddValue("r", ((Color)_obj).r);
            _info.AddValue("g", ((Color)_obj).g);
            _info.AddValue("b", ((Color)_obj).b);
            _info.AddValue("a", ((Color)_obj).a);
        }
        public System.Object SetObjectData(System.Object _obj, SerializationInfo _info, StreamingContext _context, ISurrogateSelector _selector)
        {
            // Builds a fresh Color from the four stored channels instead of editing _obj; for a
            // struct the result is the same.
            return new Color((float)_info.GetValue("r", typeof(float)), (float)_info.GetValue("g", typeof(float)), (float)_info.GetValue("b", typeof(float)), (float)_info.GetValue("a", typeof(float)));
        }
    }

    /// <summary>
    /// One recorded list edit. index is the position in the list as it stood when the edit was
    /// made, and value holds the item for Add, Insert and Modify and is null otherwise. count
    /// matters only for RemoveRange and Reverse.
    /// </summary>
    [Serializable]
    public struct SyncListChange
    {
        public enum ChangeType : ushort
        {
            Add, Remove, RemoveRange, Modify, Insert, Reverse, Clear, TrimExcess
        }
        public ChangeType type;
        public int index;
        public object value;
        public int count; // for range

        /// <summary>
        /// count defaults to 1, so only range edits need to pass it.
        /// </summary>
        public SyncListChange(ChangeType type, int index, object value, int count=1)
        {
            this.type = type;
            this.index = index;
            this.value = value;
            this.count = count;
        }
        /// <summary>
        /// Reads the four fields back under the same names GetObjectData writes, so the two sets of
        /// names must stay in step.
        /// </summary>
        public SyncListChange(SerializationInfo info, StreamingContext context)
        {
            type = (ChangeType)info.GetValue("type", typeof(ChangeType));
            index = (int)info.GetValue("index", typeof(int));
            value = info.GetValue("value", typeof(object));
            count = (int)info.GetValue("count", typeof(int));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("type", type);
            info.AddValue("index", index);
            info.AddValue("value", value);
            info.AddValue("count", count);
        }
    }

    /// <summary>
    /// Only calls made through a SyncList-typed reference reach the logging members, because they
    /// hide rather than override List&lt;T&gt; members. A call through a List&lt;T&gt; or
    /// IList&lt;T&gt; reference changes the list without logging. Entries are written before the
    /// base call, so Count and indices describe the list just before the edit.
    /// </summary>
    [Serializable]
    public class SyncList<T> : List<T>, ISyncList
    {
        /// <summary>
        /// Excluded when the list itself is serialized; the log is exposed through Changes.
        /// </summary>
        [NonSerialized]
        public List<SyncListChange> changeLog = new List<SyncListChange>();
        /// <summary>
        /// Length of the last targeted change array already applied. ApplyIncomingChanges starts
        /// replay at this index, so a prefix seen before is not applied twice.
        /// </summary>
        int targetedSyncChangesReceived = 0;

        /// <summary>
        /// A formatter rebuilds the list without running field initializers, so the log starts empty again here.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext _context)
        {
            changeLog = new List<SyncListChange>();
        }

        public System.Collections.Generic.List<SyncListChange> Changes { get { return changeLog; } }

        /// <summary>
        /// Reads are not logged; each write logs a Modify carrying the index and the new value.
        /// </summary>
        public new T this[int _i]
        {
            get
            {
                return base[_i];
            }
            set
            {
                base[_i] = value;
                changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Modify, _i, value));
            }
        }

        /// <summary>
        /// Replays from targetedSyncChangesReceived onward through base members. Example: a
        /// targeted array of 3 changes is applied in full and the counter becomes 3. A later
        /// broadcast array of 5 then applies only entries 3 and 4, after which the counter resets
        /// to 0.
        /// </summary>
        public void ApplyIncomingChanges(SyncListChange[] _changeLog, bool _wasTargeted)
        {
            for (int i = targetedSyncChangesReceived; i < _changeLog.Length; i++)
            {
                SyncListChange change = _changeLog[i];
            
                if (change.type == SyncListChange.ChangeType.Add)
            	{
                    base.Add((T)change.value);
        	    }
        	    else if (change.type == SyncListChange.ChangeType.Clear)
        	    {
                    base.Clear();
                }
                else if (change.type == SyncListChange.ChangeType.Insert)
                {
                    base.Insert(change.index, (T)change.value);
                }
                else if (change.type == SyncListChange.ChangeType.Modify)
                {
                    base[change.index] = (T)change.value;
                }
                else if (change.type == SyncListChange.ChangeType.Remove)
                {
                    base.RemoveAt(change.index);
                }
                else if (change.type == SyncListChange.ChangeType.RemoveRange)
                {
                    base.RemoveRange(change.index, change.count);
                }
                else if (change.type == SyncListChange.ChangeType.Reverse)
                {
                    // An index of -1 marks a whole-list reverse, as logged by the parameterless
                    // Reverse.
                    if (change.index == -1)
                    {
                        base.Reverse();
                    }
                    else
                    {
                        base.Reverse(change.index, change.count);
                    }
                }

                // no need to add to changelog here. if this is a host, then
                // changelog will be reset after updating anyway. if this is
                // not the host, then changelog doesn't matter anyway and is
                // empty.
            }
            if (_wasTargeted)
            {
                targetedSyncChangesReceived = _changeLog.Length;
            }
            else
            {
                targetedSyncChangesReceived = 0; // prepare for next broadcast
            }


        }

        public new void Add(T _item)
        {
            // The logged index is Count before the append, which is the slot the item is about to
            // take.
            changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Add, Count, _item));
            base.Add(_item);
        }

        public new void AddRange(IEnumerable<T> _collection)
        {
            int i = 0;
            foreach (var entry in _collection)
            {
                // Count is read before base.AddRange runs, so Count + i is each item's final slot.
                // For example, with Count 4 and two items, Add entries are logged at 4 and 5.
                changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Add, Count + i, entry));
                i++;
            }
            base.AddRange(_collection);
        }

        public new bool Remove(T _item)
        {
            // A Remove entry is logged only when the item exists. Its index is the first
            // occurrence, which is the item List.Remove deletes.
            int index = IndexOf(_item);
            if (index >= 0)
            {
                changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Remove, index, null));
            }
            return base.Remove(_item);
        }


        public new void Insert(int _index, T _item)
        {
            changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Insert, _index, _item));
            base.Insert(_index, _item);
        }

        public new void InsertRange(int _index, IEnumerable<T> _collection)
        {
            int i = 0;
            foreach (var item in _collection)
            {
                // Each item is logged as its own Insert at _index + i, so replaying them in order
                // rebuilds the block. For example, inserting x and y at 2 logs Insert 2 x, then
                // Insert 3 y.
                changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Insert, _index+i, item));
                i++;
            }
            base.InsertRange(_index, _collection);
        }

        public new int RemoveAll(Predicate<T> _match)
        {
            int removed = 0;
            for (int i = 0; i < Count; i++)
            {
                if (_match(this[i]))
                {
                    // The index is shifted down by the removals already logged, because replay
                    // removes one item at a time. With [a,b,c] and a match on a and c: i=0 logs
                    // Remove 0 and i=2 logs Remove 1. Replay gives [b,c] and then [b], matching
                    // base.RemoveAll.
                    changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Remove, i - removed, null));
                    removed++;
                }
            }
            return base.RemoveAll(_match);
        }

        public new void RemoveAt(int _index)
        {
            changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Remove, _index, null));
            base.RemoveAt(_index);
        }

        public new void RemoveRange(int _index, int _count)
        {
            // A single RemoveRange entry with count carries the whole span, instead of one entry
            // per item.
            changeLog.Add(new SyncListChange(SyncListChange.ChangeType.RemoveRange, _index, null, _count));
            base.RemoveRange(_index, _count);
        }

        public new void Reverse()
        {
            // An index and count of -1 flag the whole-list form for the replay side.
            changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Reverse, -1, null, -1));
            base.Reverse();
        }

        public new void Reverse(int _index, int _count)
        {
            changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Reverse, _index, null, _count));
            base.Reverse(_index, _count);
        }

        public new void Sort()
        {
            // custom sort would be useless because it's not synced, no need
            // for custom comparer
            base.Sort();
        }

        public new void Sort(Comparison<T> _comparison)
        {
            base.Sort(_comparison);
        }

        public new void Sort(IComparer<T> _comparer)
        {
            base.Sort(_comparer);
        }

        public new void Sort(int _index, int _count, IComparer<T> _comparer)
        {
            base.Sort(_index, _count, _comparer);
        }

        public new void TrimExcess()
        {
            // Logged with index 0 and no value; it changes neither element order nor contents.
            changeLog.Add(new SyncListChange(SyncListChange.ChangeType.TrimExcess, 0, null));
            base.TrimExcess();
        }

        public new void Clear()
        {
            // On replay this entry empties the receiver's list before later entries in the same
            // array apply.
            changeLog.Add(new SyncListChange(SyncListChange.ChangeType.Clear, 0, null));
            base.Clear();
        }
    }

    /// <summary>
    /// Closed subclasses of SyncList&lt;T&gt; for common element types; they add no members.
    /// </summary>
    [Serializable]
    public class IntSyncList : SyncList<int>
    {
    }

    [Serializable]
    public class StringSyncList : SyncList<string>
    {
    }

    [Serializable]
    public class FloatSyncList : SyncList<float>
    {
    }

    [Serializable]
    public class BoolSyncList : SyncList<bool>
    {
    }

    [Serializable]
    public class Vector3SyncList : SyncList<Vector3>
    {
    }

    [Serializable]
    public class Vector2SyncList : SyncList<Vector3>
    {
    }

    [Serializable]
    public class RectSyncList : SyncList<Rect>
    {
    }

    [Serializable]
    public class GameObjectSyncList : SyncList<GameObject>
    {
    }

    [Serializable]
    public class PhotonViewSyncList : SyncList<PhotonView>
    {
    }
}
