using System;

namespace Utils.DateTimeExtensions
{
    /// <summary>
    /// Mutable reference wrapper around a TimeSpan. Converting from a TimeSpan creates a new
    /// instance, so later changes here never reach the struct it came from.
    /// </summary>
    [Serializable]
    public class TimeSpanM
    {
        private TimeSpan _delegate;

        public TimeSpanM(TimeSpan @delegate)
        {
            this._delegate = @delegate;
        }

        public static implicit operator TimeSpan(TimeSpanM timeSpanM)
        {
            // A null wrapper throws NullReferenceException here, because the field is read
            // directly.
            return timeSpanM._delegate;
        }

        public static implicit operator TimeSpanM(TimeSpan timeSpanM)
        {
            return new TimeSpanM(timeSpanM);
        }

        /// <summary>
        /// Returns a new interval and leaves this instance unchanged. The same holds for Subtract,
        /// Negate and Duration.
        /// </summary>
        public TimeSpan Add(TimeSpan ts)
        {
            return this._delegate.Add(ts);
        }

        /// <summary>
        /// A boxed TimeSpanM is not a TimeSpan, so passing one here makes TimeSpan.CompareTo throw
        /// ArgumentException. Null compares as greater and returns 1.
        /// </summary>
        public int CompareTo(object value)
        {
            return this._delegate.CompareTo(value);
        }

        public int CompareTo(TimeSpan value)
        {
            return this._delegate.CompareTo(value);
        }

        public TimeSpan Duration()
        {
            return this._delegate.Duration();
        }

        /// <summary>
        /// This is an overload, not an override of object.Equals, so it only runs when the argument
        /// is typed as TimeSpan.
        /// </summary>
        public bool Equals(TimeSpan obj)
        {
            return this._delegate.Equals(obj);
        }

        public TimeSpan Negate()
        {
            return this._delegate.Negate();
        }

        public TimeSpan Subtract(TimeSpan ts)
        {
            return this._delegate.Subtract(ts);
        }

        // Summary:
        //     Gets the number of ticks that represent the value of the current TimeSpan
        //     structure.
        //
        // Returns:
        //     The number of ticks contained in this instance.
        public long Ticks
        {
            get { return this._delegate.Ticks; }
        }

        // Summary:
        //     Gets the days component of the time interval represented by the current
        //     TimeSpan structure.
        //
        // Returns:
        //     The day component of this instance. The return value can be positive or
        //     negative.
        public int Days
        {
            get { return this._delegate.Days; }
            // Negative days are ignored without any error. There is no upper bound here, so a
            // value beyond TimeSpan's range makes the constructor throw
            // ArgumentOutOfRangeException.
            set
            {
                if (value < 0)
                    return;
                else
                    this._delegate = new TimeSpan(value, this.Hours, this.Minutes, this.Seconds,
                                                  this.Milliseconds);
            }
        }

        // Summary:
        //     Gets the hours component of the time interval represented by the current
        //     TimeSpan structure.
        //
        // Returns:
        //     The hour component of the current TimeSpan structure. The return value
        //     ranges from -23 through 23.
        public int Hours
        {
            get { return this._delegate.Hours; }
            // Out-of-range values are ignored without any error. On a negative interval the other
            // parts stay negative, so setting Minutes to 10 on -1h30m gives new TimeSpan(0, -1,
            // 10, 0, 0), which is -50 minutes.
            set
            {
                if (value < 0 || value > 23)
                    return;
                else
                    this._delegate = new TimeSpan(this.Days, value, this.Minutes, this.Seconds,
                                                  this.Milliseconds);
            }
        }

        // Summary:
        //     Gets the milliseconds component of the time interval represented by the current
        //     TimeSpan structure.
        //
        // Returns:
        //     The millisecond component of the current TimeSpan structure. The return
        //     value ranges from -999 through 999.
        public int Milliseconds
        {
            get { return this._delegate.Milliseconds; }
            set
            {
                if (value < 0 || value > 999)
                    return;
                else
                    this._delegate = new TimeSpan(this.Days, this.Hours, this.Minutes,
                                                  this.Seconds, value);
            }
        }

        // Summary:
        //     Gets the minutes component of the time interval represented by the current
        //     TimeSpan structure.
        //
        // Returns:
        //     The minute component of the current TimeSpan structure. The return value
        //     ranges from -59 through 59.
        public int Minutes
        {
            get { return this._delegate.Minutes; }
            set
            {
                if (value < 0 || value > 59)
                    return;
                else
                    this._delegate = new TimeSpan(this.Days, this.Hours, value, this.Seconds,
                                                  this.Milliseconds);
            }
        }

        // Summary:
        //     Gets the seconds component of the time interval represented by the current
        //     TimeSpan structure.
        //
        // Returns:
        //     The second component of the current TimeSpan structure. The return value
        //     ranges from -59 through 59.
        public int Seconds
        {
            get { return this._delegate.Seconds; }
            set
            {
                if (value < 0 || value > 59)
                    return;
                else
                    this._delegate = new TimeSpan(this.Days, this.Hours, this.Minutes, value,
                                                  this.Milliseconds);
            }
        }

        // Summary:
        //     Gets the value of the current TimeSpan structure expressed in whole and
        //     fractional days.
        //
        // Returns:
        //     The total number of days represented by this instance.
        public double TotalDays
        {
            get { return this._delegate.TotalDays; }
        }

        // Summary:
        //     Gets the value of the current TimeSpan structure expressed in whole and
        //     fractional hours.
        //
        // Returns:
        //     The total number of hours represented by this instance.
        public double TotalHours
        {
            get { return this._delegate.TotalHours; }
        }

        // Summary:
        //     Gets the value of the current TimeSpan structure expressed in whole and
        //     fractional milliseconds.
        //
        // Returns:
        //     The total number of milliseconds represented by this instance.
        public double TotalMilliseconds
        {
            get { return this._delegate.TotalMilliseconds; }
        }

        // Summary:
        //     Gets the value of the current TimeSpan structure expressed in whole and
        //     fractional minutes.
        //
        // Returns:
        //     The total number of minutes represented by this instance.
        public double TotalMinutes
        {
            get { return this._delegate.TotalMinutes; }
        }

        // Summary:
        //     Gets the value of the current TimeSpan structure expressed in whole and
        //     fractional seconds.
        //
        // Returns:
        //     The total number of seconds represented by this instance.
        public double TotalSeconds
        {
            get { return this._delegate.TotalSeconds; }
        }
    }
}
