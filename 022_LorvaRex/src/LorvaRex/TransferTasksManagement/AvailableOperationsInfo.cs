    namespace LorvaRex.TransferTasksManagement
    {
        using System;
        using JalraNia.FunctionalSubsystems.TransferTasksManagement;

        /// <summary>
        /// Represent TransferTask Available Operations an there current state
        /// The <see cref="AvailableOperationsInfo" />.
        /// </summary>
        [Serializable]
        internal struct AvailableOperationsInfo : IAvailableOperationsInfo
        {
            /// <summary>
            /// The _is pausing available.
            /// </summary>
            private bool _isPausingAvailable;

            /// <summary>
            /// Gets a value indicating whether is pausing available.
            /// </summary>
            public bool IsPausingAvailable
            {
                get
                {
                    // Defaults to false in a default-constructed struct, so pausing is unavailable
                    // until SetPausingAvailable(true) is called.
                    return _isPausingAvailable;
                }
            }

            /// <summary>
            /// The set is pausing available.
            /// </summary>
            /// <param name="value">The value.</param>
            public void SetPausingAvailable(bool value)
            {
                // This is a mutable struct, so calling the setter on a copy (a boxed interface
                // value or a returned copy) leaves the original unchanged.
                _isPausingAvailable = value;
            }

            /// <summary>
            /// The _is resuming available.
            /// </summary>
            private bool _isResumingAvailable;

            /// <summary>
            /// Gets a value indicating whether is resuming available.
            /// </summary>
            public bool IsResumingAvailable
            {
                get
                {
                    // False by default, like the other flags, until explicitly set.
                    return _isResumingAvailable;
                }
            }

            /// <summary>
            /// The set is resuming available.
            /// </summary>
            /// <param name="value">The value.</param>
            public void SetResumingAvailable(bool value)
            {
                // Same copy rule as the other setters: the change is only seen through the same
                // storage location.
                _isResumingAvailable = value;
            }

            /// <summary>
            /// The _is stopping available.
            /// </summary>
            private bool _isStoppingAvailable;

            /// <summary>
            /// Gets a value indicating whether is stopping available.
            /// </summary>
            public bool IsStoppingAvailable
            {
                get
                {
                    // The three flags are independent; nothing here stops stopping, pausing and
                    // resuming all being available at once.
                    return _isStoppingAvailable;
                }
            }

            /// <summary>
            /// The set is stopping available.
            /// </summary>
            /// <param name="value">The value.</param>
            public void SetStoppingAvailable(bool value)
            {
                _isStoppingAvailable = value;
            }
        }
    }
