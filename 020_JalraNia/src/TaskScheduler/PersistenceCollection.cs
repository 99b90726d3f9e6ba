namespace JalraNia.TaskScheduler
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The list of a schedule's triggers as it is stored and serialized to XML.
    /// </summary>
    [Serializable]
    public class PersistenceCollection<T> : List<T>
    {
    }
}
