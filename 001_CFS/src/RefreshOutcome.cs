/// <summary>
/// State of a queued folder refresh: waiting in its loader's queue, running, or finished. The
/// coordinator reads it under the names Valid, Obsolete and Exception, the operation sets it
/// under Running and Finished: a request for a folder that is waiting or running joins it, one
/// for a finished folder takes its error at once.
/// </summary>
enum RefreshOutcome
{
    Valid,
    Obsolete,
    Exception,
    Running = Obsolete,
    Finished = Exception
}
