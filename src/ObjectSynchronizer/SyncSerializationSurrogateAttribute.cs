using System;

namespace ObjectSynchronizer
{
    /// <summary>
    /// Marks a serialization surrogate with the type it serializes for the synchronizer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SyncSerializationSurrogateAttribute : Attribute
    {
        public Type Type { get; private set; }

        public SyncSerializationSurrogateAttribute(Type _type)
        {
            Type = _type;
        }
    }
}
