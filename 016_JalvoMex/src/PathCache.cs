using System.Collections.Generic;
using System.Threading;
using RalvoRix.Paths;

/// <summary>
/// Thereadsafe implementation for dictionary with IBardLocalPath as key.
/// It allows sprcial access including path specific operations
/// </summary>
/// <typeparam name="T"></typeparam>
internal sealed class PathCache<T> where T : class, SyncJobBase
{
    /// <summary>
    /// Keys are local paths, and each value is the synchronization job registered for that path.
    /// </summary>
    readonly Dictionary<IBardLocalPath, T> inner;
    readonly object objectLock = new object();

    public PathCache()
    {
        inner = new Dictionary<IBardLocalPath, T>();
    }

    /// <summary>
    /// The caller's dictionary is adopted as is, not copied, so later changes made through either
    /// reference are visible to both.
    /// </summary>
    public PathCache(Dictionary<IBardLocalPath, T> dictionary)
    {
        inner = dictionary;
    }

    /// <summary>
    /// Provides access to underlying dictionary
    /// </summary>
    public Dictionary<IBardLocalPath, T> GetEntries()
    {
        return inner;
    }

    /// <summary>
    /// Returns direct access object for dictionary. Usefull with InvokeLocked method
    /// </summary>
    public object GetSyncRoot()
    {
        return objectLock;
    }

    /// <summary>
    /// Provides interface to perform multiple operations on underlying dictionary under lock
    /// </summary>
    /// <param name="action"></param>
    public void InvokeLocked(PathCacheAction action)
    {
        Monitor.Enter(objectLock);
        try { action(inner); }
        finally { Monitor.Exit(objectLock); }
    }

    /// <summary>
    /// Provides quick access to search node in a dictionary, which is ancestor to given path
    /// </summary>
    /// <param name="path"></param>
    public T FindClosestEntry(IBardLocalPath path)
    {
        // This locks on the dictionary itself rather than objectLock, so it does not exclude code
        // running inside InvokeLocked.
        lock (inner)
        {
            T endNode = null;
            foreach (var node in inner.Values)
            {
                if (node.LocalPath() == path)
                    return node;
                if (node.LocalPath().IsAncestorOf(path))
                {
                    if ((null == endNode) ||
                        (endNode.LocalPath().IsAncestorOf(node.LocalPath())))
                    {
                        endNode = node;
                    }
                }
            }
            // Returns null when no registered job covers the path.
            return endNode;
        }
    }

    public delegate void PathCacheAction(Dictionary<IBardLocalPath, T> l_dictionary);
}
