/*
 * Lets callers subscribe to and unsubscribe from twenty-eight events on the OnlineBackupBean SOAP
 * HTTP client, and keeps each event's subscribers as one multicast delegate in its own field.
 * Every add and remove accessor follows the same lock-free pattern. It reads the field, builds a
 * new delegate with Delegate.Combine or Delegate.Remove, and publishes it with
 * Interlocked.CompareExchange, retrying until no other thread has changed the field in between.
 * Because delegates are immutable, each successful swap replaces the whole invocation list, so a
 * reader of the field sees either the old list or the new one, never a half-built one. Adds and
 * removes on the same event contend on that one field, and no accessor touches another event's
 * field.
 */
namespace IBardCore.OnlineBackup {
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;


    public partial class OnlineBackupBean : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Subscribers are kept in getDescendantSyncRootsHandler. A null field stands for no
        /// subscribers, and both Combine and Remove accept a null first operand.
        /// </summary>
        public event GetDescendantSyncRootsCompletedEventHandler GetDescendantSyncRootsCompleted {
            // Appends value to the invocation list without taking a lock. The loop repeats until
            // its compare-and-swap lands on the same field value the new list was built from.
            add {
                // Takes one snapshot of the field. Later passes reuse what CompareExchange hands
                // back instead of reading the field again, so a stale first read costs at most one
                // extra pass.
                GetDescendantSyncRootsCompletedEventHandler current = this.getDescendantSyncRootsHandler;
                GetDescendantSyncRootsCompletedEventHandler expected;
                do {
                    // expected is the list the new delegate is built from, and the swap succeeds
                    // only if the field still holds exactly this reference.
                    expected = current;
                    // Combine returns a new delegate with value's handlers placed after those in
                    // expected. It leaves expected unchanged, so any caller already holding that
                    // delegate keeps the old list. The cast is needed because Combine is typed as
                    // Delegate.
                    GetDescendantSyncRootsCompletedEventHandler updated = ((GetDescendantSyncRootsCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    // CompareExchange writes updated only if the field still equals expected, and
                    // either way returns what the field held. Comparing that return with expected
                    // tells whether this pass won or must rebuild from the newer list. A losing
                    // pass simply discards its updated delegate.
                    current = System.Threading.Interlocked.CompareExchange(ref this.getDescendantSyncRootsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            // Mirrors the add accessor with Delegate.Remove, so unsubscribing is lock-free too and
            // retries in the same way under contention.
            remove {
                GetDescendantSyncRootsCompletedEventHandler current = this.getDescendantSyncRootsHandler;
                GetDescendantSyncRootsCompletedEventHandler expected;
                do {
                    expected = current;
                    // Remove takes out the last occurrence of value's invocation list from
                    // expected. If value is not subscribed, or is null, expected comes back as it
                    // was and the swap rewrites the same reference.
                    GetDescendantSyncRootsCompletedEventHandler updated = ((GetDescendantSyncRootsCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getDescendantSyncRootsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in getDirChildIdsHandler, using the same compare-and-swap loop for
        /// add and remove.
        /// </summary>
        public event GetDirChildIdsCompletedEventHandler GetDirChildIdsCompleted {
            add {
                GetDirChildIdsCompletedEventHandler current = this.getDirChildIdsHandler;
                GetDirChildIdsCompletedEventHandler expected;
                do {
                    expected = current;
                    GetDirChildIdsCompletedEventHandler updated = ((GetDirChildIdsCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    // Trace with two threads adding at once while the field holds A. Both snapshot
                    // A, and thread one swaps in A+B first. Thread two's CompareExchange then
                    // returns A+B instead of A, so it loops, rebuilds A+B+C from A+B and succeeds.
                    // Neither handler is lost.
                    current = System.Threading.Interlocked.CompareExchange(ref this.getDirChildIdsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            // A concurrent add and remove on this event both swap getDirChildIdsHandler, so one of
            // them retries and applies its change on top of the other's result.
            remove {
                GetDirChildIdsCompletedEventHandler current = this.getDirChildIdsHandler;
                GetDirChildIdsCompletedEventHandler expected;
                do {
                    expected = current;
                    GetDirChildIdsCompletedEventHandler updated = ((GetDirChildIdsCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getDirChildIdsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in getDirChildrenHandler.
        /// </summary>
        public event GetDirChildrenCompletedEventHandler GetDirChildrenCompleted {
            add {
                GetDirChildrenCompletedEventHandler current = this.getDirChildrenHandler;
                GetDirChildrenCompletedEventHandler expected;
                do {
                    expected = current;
                    GetDirChildrenCompletedEventHandler updated = ((GetDirChildrenCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    // The loop condition casts both sides to object so that it tests reference
                    // identity, which is the test CompareExchange uses. The delegate == operator
                    // compares invocation lists by value, and a different but equal list left by
                    // another thread could end the loop without this thread's change having been
                    // stored.
                    current = System.Threading.Interlocked.CompareExchange(ref this.getDirChildrenHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetDirChildrenCompletedEventHandler current = this.getDirChildrenHandler;
                GetDirChildrenCompletedEventHandler expected;
                do {
                    expected = current;
                    // Removing the only subscriber makes Remove return null. The field goes back
                    // to null, the same state as having no subscribers at all.
                    GetDirChildrenCompletedEventHandler updated = ((GetDirChildrenCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getDirChildrenHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in getDirLastChildRemovalDateHandler.
        /// </summary>
        public event GetDirLastChildRemovalDateCompletedEventHandler GetDirLastChildRemovalDateCompleted {
            add {
                GetDirLastChildRemovalDateCompletedEventHandler current = this.getDirLastChildRemovalDateHandler;
                GetDirLastChildRemovalDateCompletedEventHandler expected;
                do {
                    expected = current;
                    // Subscribing null has no effect. Combine(expected, null) returns expected
                    // itself, so the swap stores the same reference and the loop exits on the
                    // first pass unless another thread changed the field meanwhile.
                    GetDirLastChildRemovalDateCompletedEventHandler updated = ((GetDirLastChildRemovalDateCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getDirLastChildRemovalDateHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetDirLastChildRemovalDateCompletedEventHandler current = this.getDirLastChildRemovalDateHandler;
                GetDirLastChildRemovalDateCompletedEventHandler expected;
                do {
                    expected = current;
                    // Unsubscribing from an event with no subscribers is harmless. Remove(null,
                    // value) gives null, and null is written over null.
                    GetDirLastChildRemovalDateCompletedEventHandler updated = ((GetDirLastChildRemovalDateCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getDirLastChildRemovalDateHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in getFileHandler.
        /// </summary>
        public event GetFileCompletedEventHandler GetFileCompleted {
            add {
                GetFileCompletedEventHandler current = this.getFileHandler;
                GetFileCompletedEventHandler expected;
                do {
                    expected = current;
                    // Duplicates are kept. Adding the same handler twice puts it in the list
                    // twice, so it runs twice per invocation and needs two removes to be gone
                    // entirely.
                    GetFileCompletedEventHandler updated = ((GetFileCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFileHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetFileCompletedEventHandler current = this.getFileHandler;
                GetFileCompletedEventHandler expected;
                do {
                    expected = current;
                    // Example: with the field holding A+B+A, removing A leaves A+B, because only
                    // the last occurrence is taken out.
                    GetFileCompletedEventHandler updated = ((GetFileCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFileHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in getFilePermissionsHandler.
        /// </summary>
        public event GetFilePermissionsCompletedEventHandler GetFilePermissionsCompleted {
            add {
                GetFilePermissionsCompletedEventHandler current = this.getFilePermissionsHandler;
                GetFilePermissionsCompletedEventHandler expected;
                do {
                    expected = current;
                    // No lock is taken, so a subscribing thread never blocks. Under heavy
                    // contention it may loop several times, and each pass builds a fresh delegate
                    // from the latest list.
                    GetFilePermissionsCompletedEventHandler updated = ((GetFilePermissionsCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFilePermissionsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetFilePermissionsCompletedEventHandler current = this.getFilePermissionsHandler;
                GetFilePermissionsCompletedEventHandler expected;
                do {
                    expected = current;
                    // Remove matches value's whole invocation list as one contiguous run. With
                    // A+B+C in the field, removing B+C leaves A, while removing A+C leaves the
                    // list as it was.
                    GetFilePermissionsCompletedEventHandler updated = ((GetFilePermissionsCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFilePermissionsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in getFileRemotePathHandler.
        /// </summary>
        public event GetFileRemotePathCompletedEventHandler GetFileRemotePathCompleted {
            add {
                GetFileRemotePathCompletedEventHandler current = this.getFileRemotePathHandler;
                GetFileRemotePathCompletedEventHandler expected;
                do {
                    expected = current;
                    // The cast cannot fail here. value has the same delegate type as expected, so
                    // Combine yields that type, or null when both operands are null.
                    GetFileRemotePathCompletedEventHandler updated = ((GetFileRemotePathCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFileRemotePathHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetFileRemotePathCompletedEventHandler current = this.getFileRemotePathHandler;
                GetFileRemotePathCompletedEventHandler expected;
                do {
                    expected = current;
                    // A handler matches for removal when it has the same target object and method.
                    // A new delegate instance built from the same method on the same object
                    // removes the one subscribed earlier.
                    GetFileRemotePathCompletedEventHandler updated = ((GetFileRemotePathCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFileRemotePathHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in getFileSharingInfoHandler.
        /// </summary>
        public event GetFileSharingInfoCompletedEventHandler GetFileSharingInfoCompleted {
            add {
                GetFileSharingInfoCompletedEventHandler current = this.getFileSharingInfoHandler;
                GetFileSharingInfoCompletedEventHandler expected;
                do {
                    expected = current;
                    // Handlers end up in the order their swaps succeeded, which need not be the
                    // order in which threads entered add.
                    GetFileSharingInfoCompletedEventHandler updated = ((GetFileSharingInfoCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFileSharingInfoHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetFileSharingInfoCompletedEventHandler current = this.getFileSharingInfoHandler;
                GetFileSharingInfoCompletedEventHandler expected;
                do {
                    expected = current;
                    // After the loop exits, other threads may already have changed the field
                    // again. The accessor only ensures its own removal was applied once to
                    // whatever list was current at its winning swap.
                    GetFileSharingInfoCompletedEventHandler updated = ((GetFileSharingInfoCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFileSharingInfoHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in getFileVersionsHandler.
        /// </summary>
        public event GetFileVersionsCompletedEventHandler GetFileVersionsCompleted {
            add {
                GetFileVersionsCompletedEventHandler current = this.getFileVersionsHandler;
                GetFileVersionsCompletedEventHandler expected;
                do {
                    expected = current;
                    // If value is itself a multicast delegate such as A+B, Combine appends both of
                    // its handlers in that order with one swap.
                    GetFileVersionsCompletedEventHandler updated = ((GetFileVersionsCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFileVersionsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetFileVersionsCompletedEventHandler current = this.getFileVersionsHandler;
                GetFileVersionsCompletedEventHandler expected;
                do {
                    expected = current;
                    // Removing a handler that was added twice removes one copy only, and the other
                    // stays subscribed.
                    GetFileVersionsCompletedEventHandler updated = ((GetFileVersionsCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.getFileVersionsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in filesRevisionDifferencesCompleted, which the add and remove
        /// accessors read and swap alike.
        /// </summary>
        public event GetFilesRevisionDifferencesCompletedEventHandler GetFilesRevisionDifferencesCompleted {
            add {
                GetFilesRevisionDifferencesCompletedEventHandler current = this.filesRevisionDifferencesCompleted;
                GetFilesRevisionDifferencesCompletedEventHandler expected;
                do {
                    expected = current;
                    // Each attempt allocates a new delegate, and only the one stored by the
                    // winning swap survives. The rest become garbage.
                    GetFilesRevisionDifferencesCompletedEventHandler updated = ((GetFilesRevisionDifferencesCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.filesRevisionDifferencesCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetFilesRevisionDifferencesCompletedEventHandler current = this.filesRevisionDifferencesCompleted;
                GetFilesRevisionDifferencesCompletedEventHandler expected;
                do {
                    expected = current;
                    // As with every event here, unsubscribing a handler that was never added
                    // returns expected unchanged and the loop ends after one pass.
                    GetFilesRevisionDifferencesCompletedEventHandler updated = ((GetFilesRevisionDifferencesCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.filesRevisionDifferencesCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in newestLangVersionCompleted.
        /// </summary>
        public event GetNewestLangVersionCompletedEventHandler GetNewestLangVersionCompleted {
            add {
                GetNewestLangVersionCompletedEventHandler current = this.newestLangVersionCompleted;
                GetNewestLangVersionCompletedEventHandler expected;
                do {
                    expected = current;
                    // While subscribed, a handler bound to an instance method keeps its target
                    // object reachable through this client's field until it is removed.
                    GetNewestLangVersionCompletedEventHandler updated = ((GetNewestLangVersionCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.newestLangVersionCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetNewestLangVersionCompletedEventHandler current = this.newestLangVersionCompleted;
                GetNewestLangVersionCompletedEventHandler expected;
                do {
                    expected = current;
                    // The removal uses the same reference-checked loop as add, so it cannot
                    // overwrite a handler that another thread added between the read and the swap.
                    GetNewestLangVersionCompletedEventHandler updated = ((GetNewestLangVersionCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.newestLangVersionCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in recentlyModifiedDirChildrenCompleted.
        /// </summary>
        public event GetRecentlyModifiedDirChildrenCompletedEventHandler GetRecentlyModifiedDirChildrenCompleted {
            add {
                GetRecentlyModifiedDirChildrenCompletedEventHandler current = this.recentlyModifiedDirChildrenCompleted;
                GetRecentlyModifiedDirChildrenCompletedEventHandler expected;
                do {
                    expected = current;
                    // Combine and Remove on delegates of the same type do not throw here, so no
                    // pass leaves the field partly updated. The field is either swapped whole or
                    // left as another thread wrote it.
                    GetRecentlyModifiedDirChildrenCompletedEventHandler updated = ((GetRecentlyModifiedDirChildrenCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.recentlyModifiedDirChildrenCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetRecentlyModifiedDirChildrenCompletedEventHandler current = this.recentlyModifiedDirChildrenCompleted;
                GetRecentlyModifiedDirChildrenCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRecentlyModifiedDirChildrenCompletedEventHandler updated = ((GetRecentlyModifiedDirChildrenCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.recentlyModifiedDirChildrenCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in remoteCommandsCompleted.
        /// </summary>
        public event GetRemoteCommandsCompletedEventHandler GetRemoteCommandsCompleted {
            add {
                GetRemoteCommandsCompletedEventHandler current = this.remoteCommandsCompleted;
                GetRemoteCommandsCompletedEventHandler expected;
                do {
                    expected = current;
                    // Example: with the field null, adding A makes Combine(null, A) return A
                    // itself, so the field then holds the very delegate the caller passed in.
                    GetRemoteCommandsCompletedEventHandler updated = ((GetRemoteCommandsCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.remoteCommandsCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetRemoteCommandsCompletedEventHandler current = this.remoteCommandsCompleted;
                GetRemoteCommandsCompletedEventHandler expected;
                do {
                    expected = current;
                    // Example: with the field holding A+B, removing B returns just A, and the
                    // field then holds a single-handler delegate.
                    GetRemoteCommandsCompletedEventHandler updated = ((GetRemoteCommandsCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.remoteCommandsCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in remoteFileDetailCompleted.
        /// </summary>
        public event GetRemoteFileDetailCompletedEventHandler GetRemoteFileDetailCompleted {
            add {
                GetRemoteFileDetailCompletedEventHandler current = this.remoteFileDetailCompleted;
                GetRemoteFileDetailCompletedEventHandler expected;
                do {
                    expected = current;
                    // Only this event's field is swapped, so subscribing here never forces a retry
                    // in another event's accessor.
                    GetRemoteFileDetailCompletedEventHandler updated = ((GetRemoteFileDetailCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.remoteFileDetailCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetRemoteFileDetailCompletedEventHandler current = this.remoteFileDetailCompleted;
                GetRemoteFileDetailCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRemoteFileDetailCompletedEventHandler updated = ((GetRemoteFileDetailCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.remoteFileDetailCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in ridCompleted.
        /// </summary>
        public event GetRidCompletedEventHandler GetRidCompleted {
            add {
                GetRidCompletedEventHandler current = this.ridCompleted;
                GetRidCompletedEventHandler expected;
                do {
                    expected = current;
                    // The snapshot-build-swap order matters. Writing the field directly instead of
                    // through CompareExchange could drop a handler that another thread stored
                    // after the snapshot was read.
                    GetRidCompletedEventHandler updated = ((GetRidCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.ridCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetRidCompletedEventHandler current = this.ridCompleted;
                GetRidCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRidCompletedEventHandler updated = ((GetRidCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.ridCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in rootDirCompleted.
        /// </summary>
        public event GetRootDirCompletedEventHandler GetRootDirCompleted {
            add {
                GetRootDirCompletedEventHandler current = this.rootDirCompleted;
                GetRootDirCompletedEventHandler expected;
                do {
                    expected = current;
                    // Retries are bounded only by contention. Each failed pass means another
                    // thread's swap succeeded, so the system as a whole always makes progress.
                    GetRootDirCompletedEventHandler updated = ((GetRootDirCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.rootDirCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetRootDirCompletedEventHandler current = this.rootDirCompleted;
                GetRootDirCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRootDirCompletedEventHandler updated = ((GetRootDirCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.rootDirCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in rootSharedByUserByFileNameCompleted.
        /// </summary>
        public event GetRootSharedByUserByFileNameCompletedEventHandler GetRootSharedByUserByFileNameCompleted {
            add {
                GetRootSharedByUserByFileNameCompletedEventHandler current = this.rootSharedByUserByFileNameCompleted;
                GetRootSharedByUserByFileNameCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRootSharedByUserByFileNameCompletedEventHandler updated = ((GetRootSharedByUserByFileNameCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.rootSharedByUserByFileNameCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetRootSharedByUserByFileNameCompletedEventHandler current = this.rootSharedByUserByFileNameCompleted;
                GetRootSharedByUserByFileNameCompletedEventHandler expected;
                do {
                    expected = current;
                    // With the field holding A+B and A being removed while another thread adds C,
                    // one order gives B then B+C, and the other gives A+B+C then B+C. Both end
                    // with B+C.
                    GetRootSharedByUserByFileNameCompletedEventHandler updated = ((GetRootSharedByUserByFileNameCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.rootSharedByUserByFileNameCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in rootsSharedByUserCompleted.
        /// </summary>
        public event GetRootsSharedByUserCompletedEventHandler GetRootsSharedByUserCompleted {
            add {
                GetRootsSharedByUserCompletedEventHandler current = this.rootsSharedByUserCompleted;
                GetRootsSharedByUserCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRootsSharedByUserCompletedEventHandler updated = ((GetRootsSharedByUserCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.rootsSharedByUserCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetRootsSharedByUserCompletedEventHandler current = this.rootsSharedByUserCompleted;
                GetRootsSharedByUserCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRootsSharedByUserCompletedEventHandler updated = ((GetRootsSharedByUserCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.rootsSharedByUserCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in rootsSharedWithUserCompleted.
        /// </summary>
        public event GetRootsSharedWithUserCompletedEventHandler GetRootsSharedWithUserCompleted {
            add {
                GetRootsSharedWithUserCompletedEventHandler current = this.rootsSharedWithUserCompleted;
                GetRootsSharedWithUserCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRootsSharedWithUserCompletedEventHandler updated = ((GetRootsSharedWithUserCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.rootsSharedWithUserCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetRootsSharedWithUserCompletedEventHandler current = this.rootsSharedWithUserCompleted;
                GetRootsSharedWithUserCompletedEventHandler expected;
                do {
                    expected = current;
                    GetRootsSharedWithUserCompletedEventHandler updated = ((GetRootsSharedWithUserCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.rootsSharedWithUserCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in specialFolderCompleted.
        /// </summary>
        public event GetSpecialFolderCompletedEventHandler GetSpecialFolderCompleted {
            add {
                GetSpecialFolderCompletedEventHandler current = this.specialFolderCompleted;
                GetSpecialFolderCompletedEventHandler expected;
                do {
                    expected = current;
                    // The new list is always built from expected, never from a fresh read of the
                    // field, so the delegate that is stored matches the reference that the swap
                    // checks.
                    GetSpecialFolderCompletedEventHandler updated = ((GetSpecialFolderCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.specialFolderCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetSpecialFolderCompletedEventHandler current = this.specialFolderCompleted;
                GetSpecialFolderCompletedEventHandler expected;
                do {
                    expected = current;
                    GetSpecialFolderCompletedEventHandler updated = ((GetSpecialFolderCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.specialFolderCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in synchronizeRootsCompleted.
        /// </summary>
        public event GetSynchronizeRootsCompletedEventHandler GetSynchronizeRootsCompleted {
            add {
                GetSynchronizeRootsCompletedEventHandler current = this.synchronizeRootsCompleted;
                GetSynchronizeRootsCompletedEventHandler expected;
                do {
                    expected = current;
                    GetSynchronizeRootsCompletedEventHandler updated = ((GetSynchronizeRootsCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.synchronizeRootsCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetSynchronizeRootsCompletedEventHandler current = this.synchronizeRootsCompleted;
                GetSynchronizeRootsCompletedEventHandler expected;
                do {
                    expected = current;
                    GetSynchronizeRootsCompletedEventHandler updated = ((GetSynchronizeRootsCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.synchronizeRootsCompleted, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in urlsByLangHandler.
        /// </summary>
        public event GetUrlsByLangCompletedEventHandler GetUrlsByLangCompleted {
            add {
                GetUrlsByLangCompletedEventHandler current = this.urlsByLangHandler;
                GetUrlsByLangCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUrlsByLangCompletedEventHandler updated = ((GetUrlsByLangCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.urlsByLangHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetUrlsByLangCompletedEventHandler current = this.urlsByLangHandler;
                GetUrlsByLangCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUrlsByLangCompletedEventHandler updated = ((GetUrlsByLangCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.urlsByLangHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in urlsDictByLangHandler, a separate field from urlsByLangHandler,
        /// so the two events keep independent lists.
        /// </summary>
        public event GetUrlsDictByLangCompletedEventHandler GetUrlsDictByLangCompleted {
            add {
                GetUrlsDictByLangCompletedEventHandler current = this.urlsDictByLangHandler;
                GetUrlsDictByLangCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUrlsDictByLangCompletedEventHandler updated = ((GetUrlsDictByLangCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.urlsDictByLangHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetUrlsDictByLangCompletedEventHandler current = this.urlsDictByLangHandler;
                GetUrlsDictByLangCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUrlsDictByLangCompletedEventHandler updated = ((GetUrlsDictByLangCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.urlsDictByLangHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in userCredentialsHandler.
        /// </summary>
        public event GetUserCredentialsCompletedEventHandler GetUserCredentialsCompleted {
            add {
                GetUserCredentialsCompletedEventHandler current = this.userCredentialsHandler;
                GetUserCredentialsCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUserCredentialsCompletedEventHandler updated = ((GetUserCredentialsCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.userCredentialsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetUserCredentialsCompletedEventHandler current = this.userCredentialsHandler;
                GetUserCredentialsCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUserCredentialsCompletedEventHandler updated = ((GetUserCredentialsCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.userCredentialsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in userMessageHandler.
        /// </summary>
        public event GetUserMessageCompletedEventHandler GetUserMessageCompleted {
            add {
                GetUserMessageCompletedEventHandler current = this.userMessageHandler;
                GetUserMessageCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUserMessageCompletedEventHandler updated = ((GetUserMessageCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.userMessageHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetUserMessageCompletedEventHandler current = this.userMessageHandler;
                GetUserMessageCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUserMessageCompletedEventHandler updated = ((GetUserMessageCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.userMessageHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in userProfileHandler.
        /// </summary>
        public event GetUserProfileCompletedEventHandler GetUserProfileCompleted {
            add {
                GetUserProfileCompletedEventHandler current = this.userProfileHandler;
                GetUserProfileCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUserProfileCompletedEventHandler updated = ((GetUserProfileCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.userProfileHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetUserProfileCompletedEventHandler current = this.userProfileHandler;
                GetUserProfileCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUserProfileCompletedEventHandler updated = ((GetUserProfileCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.userProfileHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in userSettingsHandler.
        /// </summary>
        public event GetUserSettingsCompletedEventHandler GetUserSettingsCompleted {
            add {
                GetUserSettingsCompletedEventHandler current = this.userSettingsHandler;
                GetUserSettingsCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUserSettingsCompletedEventHandler updated = ((GetUserSettingsCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.userSettingsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetUserSettingsCompletedEventHandler current = this.userSettingsHandler;
                GetUserSettingsCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUserSettingsCompletedEventHandler updated = ((GetUserSettingsCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.userSettingsHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }

        /// <summary>
        /// Subscribers are kept in usersSharingByHandler, with the same lock-free add and remove as
        /// every other event in the class.
        /// </summary>
        public event GetUsersSharingByCompletedEventHandler GetUsersSharingByCompleted {
            add {
                GetUsersSharingByCompletedEventHandler current = this.usersSharingByHandler;
                GetUsersSharingByCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUsersSharingByCompletedEventHandler updated = ((GetUsersSharingByCompletedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.usersSharingByHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
            remove {
                GetUsersSharingByCompletedEventHandler current = this.usersSharingByHandler;
                GetUsersSharingByCompletedEventHandler expected;
                do {
                    expected = current;
                    GetUsersSharingByCompletedEventHandler updated = ((GetUsersSharingByCompletedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.usersSharingByHandler, updated, expected);
                }
                while (((object)current != (object)expected));
            }
        }
    }
}
