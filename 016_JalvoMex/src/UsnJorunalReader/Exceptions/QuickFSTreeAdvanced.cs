/*
 * Writes the four stored fields under their field names, which are the keys the serialization
 * constructor reads. After deserialization it relinks each child to its parent and rebuilds the
 * name index.
 */
using System.Runtime.Serialization;

namespace UsnJorunalReader.Exceptions
{
    // ReSharper disable once InconsistentNaming
    internal sealed partial class QuickFSTree
    {
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(_name), _name);
            info.AddValue(nameof(_children), _children);
            info.AddValue(nameof(_quickAction), _quickAction);
            info.AddValue(nameof(_extra), _extra);
        }

        [OnDeserialized()]
        private void OnDeserialized(StreamingContext sc)
        {
            foreach (var child in _children)
            {
                child._parent = this;
                // When two children share a name only the first is indexed, so GetChild returns
                // that one.
                if (!_childrenDirectionalIndex.ContainsKey(child.Name))
                    _childrenDirectionalIndex.Add(child.Name, child);
            }
        }
    }
}
