/*
 * Routes each published operation to a delegate chain stored per operation type. The chain is
 * keyed by the static type argument T, not the operation's runtime type. AddHandler, RemoveHandler
 * and SetHandler edit the chain for typeof(T). Publish reads that chain, skips operations whose
 * root level is below MinimumLevel, and uses FallbackHandler when the type has no chain. Normalize
 * lets two chains be combined or subtracted when the stored delegate and the given one differ in
 * runtime delegate type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JalraNia.HighLevelLogic.Exceptions;
using Utils;
using JalvoMex;

/// <summary>
/// Dispatches published operations to the handlers registered for their type.
/// </summary>
internal sealed class EventDispatcher : ExceptionNotifier {
    private readonly ILoggedUserContext _userContext;
    private readonly SmartTraceSource _traceSource;
    private SyncExceptionHandler<OperationBase> _fallbackHandler;
    /// <summary>
    /// Each value is a SyncExceptionHandler&lt;T&gt; for its key typeof(T); GetHandler,
    /// RemoveHandler and Publish cast back on that assumption.
    /// </summary>
    private readonly Dictionary<Type, object> _handlers = new Dictionary<Type, object>();
    /// <summary>
    /// Publish compares levels as integers, so an operation whose root converts to a smaller number
    /// than this is not dispatched.
    /// </summary>
    private RootNode _minimumLevel = RootNode.Default;

    public EventDispatcher(ILoggedUserContext userContext) {
        _userContext = userContext;
        _traceSource = Logger.GetTraceSource(SynchronizationConstants.SmartTraceName, _userContext);
    }

    public RootNode MinimumLevel {
        get { return _minimumLevel; }
        set { _minimumLevel = value; }
    }

    public SyncExceptionHandler<OperationBase> FallbackHandler {
        get { return _fallbackHandler; }
        set { _fallbackHandler = value; }
    }

    public SyncExceptionHandler<T> GetHandler<T>() where T : OperationBase {
        if (!_handlers.ContainsKey(typeof(T))) {
            throw new UnknownErrorTypeException();
        }
        return (SyncExceptionHandler<T>)_handlers[typeof(T)];
    }

    public void AddHandler<T>(SyncExceptionHandler<T> handler) where T : OperationBase {
        ValidateHandler<T>(handler);
        if (_handlers.ContainsKey(typeof(T))) {
            SyncExceptionHandler<T> existing = (SyncExceptionHandler<T>)_handlers[typeof(T)];
            // Delegate.Combine throws when the two delegates differ in runtime type, so both sides
            // are first rebuilt as SyncExceptionHandler<T>.
            if (handler.GetType() != existing.GetType()) {
                // The new handler is placed first, so it runs before those already registered;
                // adding the same handler twice makes it run twice.
                handler = Normalize(handler) + Normalize(existing);
            } else {
                handler += existing;
            }
        }
        _handlers[typeof(T)] = handler;
    }

    /// <summary>
    /// Removing the last delegate removes the entry for the type, so Publish uses the fallback.
    /// </summary>
    public void RemoveHandler<T>(SyncExceptionHandler<T> handler) where T : OperationBase {
        ValidateHandler<T>(handler);
        if (_handlers.ContainsKey(typeof(T))) {
            SyncExceptionHandler<T> existing = (SyncExceptionHandler<T>)_handlers[typeof(T)];
            if (handler.GetType() != existing.GetType()) {
                // Subtraction leaves the chain as it is when the handler is not in it, so removing
                // an unknown handler for a known type does nothing.
                existing = Normalize(existing) - Normalize(handler);
            } else {
                existing -= handler;
            }
            if (existing == null) {
                _handlers.Remove(typeof(T));
                return;
            }
            _handlers[typeof(T)] = existing;
            return;
        }
        throw new UnknownErrorTypeException();
    }

    public void SetHandler<T>(SyncExceptionHandler<T> handler) where T : OperationBase {
        ValidateHandler<T>(handler);
        // Replaces any existing chain instead of combining with it.
        _handlers[typeof(T)] = handler;
    }

    public void Publish<T>(T operation) where T : OperationBase {
        if (_handlers.ContainsKey(typeof(T))) {
            // Example: with MinimumLevel converting to 2 and an operation root converting to 1,
            // the handler is skipped and only the label is traced; the fallback is not used.
            if ((int)operation.GetRoot() >= (int)MinimumLevel) {
                SyncExceptionHandler<T> handler = (SyncExceptionHandler<T>)_handlers[typeof(T)];
                handler(operation);
                return;
            }
            _traceSource.TraceEvent(TraceEventType.Error, operation.GetLabel(), new object[0]);
            return;
        }
        if (FallbackHandler != null) {
            FallbackHandler(operation);
            return;
        }
        throw new ContextException(operation, typeof(T).ToString());
    }

    /// <summary>
    /// Rebuilds each delegate of the invocation list as the declared type THandler, so handlers
    /// of other runtime types (the handler types are contravariant) can be combined and removed.
    /// </summary>
    internal static THandler Normalize<THandler>(THandler handler) where THandler : Delegate {
        Delegate result = null;
        foreach (Delegate d in handler.GetInvocationList()) {
            // Combining with a null first argument returns the second, so the first pass starts
            // the chain; a list [a, b] becomes [a', b'] with the same targets and methods but of
            // type THandler.
            result = Delegate.Combine(result, Delegate.CreateDelegate(typeof(THandler), d.Target, d.Method));
        }
        return (THandler)result;
    }

    private void ValidateHandler<T>(SyncExceptionHandler<T> handler) where T : OperationBase {
        if (handler == null) {
            throw new ArgumentException(EmbeddedStrings.LookupString(1673068106));
        }
    }
}
