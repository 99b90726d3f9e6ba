/// <summary>
/// Reorders a file collection in place, breadth first, so that every parent comes before its
/// children. It first groups files by parent id and marks which ids belong to files in the
/// collection. Parent ids that match no file mark the roots. The collection is then cleared and
/// refilled from a queue seeded with those roots, adding each file's children after it.
/// </summary>
internal sealed class FileOrderer {
    private enum ParentState {
        Missing = 0,
        Present = 1
    }
    internal static void OrderParentsFirst(System.Collections.Generic.ICollection<JalraNia.RemoteCommunication.IRemoteFileData> files) {
        System.Collections.Generic.Dictionary<long, ParentState> states = new System.Collections.Generic.Dictionary<long, ParentState>();
        System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper>> children = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper>>();
        long parentId;
        System.Collections.Generic.Queue<IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper> queue;
        IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper current;
        // Each element is cast to IBardFileWrapper, so any other IRemoteFileData throws. A parent
        // id is added as Missing only if it is not yet known, and each file's own Id is set to
        // Present, whether it was seen before or after.
        foreach (IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper file in files) {
            if (file.ParentIdSpecified) {
                parentId = file.ParentId;
            } else {
                parentId = 0L;
            }
            if (!states.ContainsKey(parentId)) {
                states.Add(parentId, ParentState.Missing);
            }
            if (!children.ContainsKey(parentId)) {
                children.Add(parentId, new System.Collections.Generic.List<IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper>());
            }
            children[parentId].Add(file);
            states[file.Id] = ParentState.Present;
        }
        queue = new System.Collections.Generic.Queue<IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper>();
        // Only ids left Missing belong to no file in the collection, so their children are the
        // roots. Every Missing key came from a parent id, so children always has a list for it.
        foreach (System.Collections.Generic.KeyValuePair<long, ParentState> state in states) {
            if (state.Value == ParentState.Missing) {
                foreach (IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper root in children[state.Key]) {
                    queue.Enqueue(root);
                }
            }
        }
        // Example: C (id 3, parent 2), B (2, parent 1) and A (1, no parent) leave only id 0
        // Missing, so the result is A, B, C.
        files.Clear();
        while (queue.Count > 0) {
            current = queue.Dequeue();
            files.Add((JalraNia.RemoteCommunication.IRemoteFileData)current);
            if (children.ContainsKey(current.Id)) {
                foreach (IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper child in children[current.Id]) {
                    queue.Enqueue(child);
                }
            }
        }
    }
}
