/*
 * Exception that stores a CacheManager value given at construction and returns it from
 * GetPriority; its message is built with string.Format from a fixed template.
 */
using System;
using Language;

[Serializable]
internal sealed class UnknownInternalPriorityException : CoreException {
    private CacheManager priority;

    public UnknownInternalPriorityException(CacheManager priority) : base(string.Format("Nieznany priorytet (powinien być -1; 0, 1, 2) : {0}", Language.Resource.EX_UnknownInternalPriorityExceptionMessage, priority.ToString())) {
        this.priority = priority;
    }

    internal CacheManager GetPriority() {
        return priority;
    }
}
