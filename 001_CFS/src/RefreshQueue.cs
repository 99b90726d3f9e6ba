using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

sealed class RefreshQueue
{
    readonly List<RefreshOperation> operations = new List<RefreshOperation>();

    public RefreshQueue()
    {
    }

    public bool
    IsEmpty()
    {
        return this.operations.Count == 0;
    }

    #pragma warning disable
    public IEnumerable<RefreshOperation>
    RemoveWithId(ulong id)
    {
        var results = this.operations.FindAll(x => x.GetPath().IdPath.Contains(id));

        foreach(var x in results)
            this.operations.Remove(x);

        return results;
    }
    #pragma warning restore

    public RefreshOperation
    TakeByPath(InternalPath path)
    {
        var result = this.operations.Find(x => x.GetPath() == path);
        this.operations.Remove(result);
        return result;
    }

    public void
    Add(RefreshOperation operation)
    {
        this.operations.Add(operation);
    }

    public RefreshOperation
    Dequeue()
    {
        if(this.operations.Count == 0)
        {
            return null;
        }

        var first = this.operations[0];
        this.operations.RemoveAt(0);
        return first;
    }

    public RefreshOperation
    FindByLastId(ulong lastId)
    {
        return this.operations.Find(x => x.GetPath().Last == lastId);
    }
}
