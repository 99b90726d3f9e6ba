using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

sealed class ListenerRegistration
{
    public List<ICacheChangeDescription> Changes = new List<ICacheChangeDescription>();
    public int Index;
    public CacheChangedCallback Callback;
    public ListenerWakeupFrequency WakeupFrequency;
}
