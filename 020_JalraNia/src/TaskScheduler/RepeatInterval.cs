/*
 * Describes repetition within a run: an on/off flag, the gap between repeats and the total span
 * they cover. The TimeSpan values are kept out of XML and written instead through string
 * properties whose setters throw, so the XML form is produced here but not read back through them.
 * Cloning copies all three values, while equality and the hash use the two spans.
 */
namespace JalraNia.TaskScheduler
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Utils;

    [Serializable]
    public class RepeatInterval : ICloneable
    {
        /// <summary>
        /// False by default, so a new interval stays off until Enabled is set.
        /// </summary>
        private bool _enabled = false;

        private TimeSpan repeatSpan;

        private TimeSpan durationSpan;

        public bool Enabled { get { return this._enabled; } set { this._enabled = value; } }

        [XmlIgnore]
        public TimeSpan RepeatSpan { get { return this.repeatSpan; } set { this.repeatSpan = value; } }

        [XmlElement(ElementName = "RepeatSpan")]
        public string XmlRepeatSpan
        {
            get
            {
                // TimeSpan.ToString writes the constant format, so 15 minutes becomes 00:15:00 and
                // 24 hours becomes 1.00:00:00.
                return this.RepeatSpan.ToString();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        [XmlIgnore]
        public TimeSpan DurationSpan { get { return this.durationSpan; } set { this.durationSpan = value; } }

        [XmlElement(ElementName = "DurationSpan")]
        public string XmlDurationSpan
        {
            get
            {
                return this.DurationSpan.ToString();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public object Clone()
        {
            return this.CloneRepeatInterval();
        }

        /// <summary>
        /// The typed copy that the triggers' CloneTrigger uses; Clone wraps it for ICloneable.
        /// TimeSpan and bool are value types, so the new object shares nothing with this one.
        /// </summary>
        public RepeatInterval CloneRepeatInterval()
        {
            return new RepeatInterval()
            {
                Enabled = this.Enabled,
                DurationSpan = this.DurationSpan,
                RepeatSpan = this.RepeatSpan
            };
        }

        private static EqualityHelper<RepeatInterval>.EqualityHelperComparer<RepeatInterval> equalityHelperForRepeatInterval;

        private static bool EqualsForRepeatInterval(RepeatInterval lhs, RepeatInterval rhs)
        {
            return lhs.RepeatSpan == rhs.RepeatSpan && lhs.DurationSpan == rhs.DurationSpan;
        }

        public override bool Equals(object obj)
        {
            if (RepeatInterval.equalityHelperForRepeatInterval == null)
            {
                RepeatInterval.equalityHelperForRepeatInterval = RepeatInterval.EqualsForRepeatInterval;
            }
            return EqualityHelper<RepeatInterval>.Equals(this, obj, equalityHelperForRepeatInterval);
        }

        public override int GetHashCode()
        {
            return EqualityHelper<RepeatInterval>.GetHashCode(new object[]
            {
                this.RepeatSpan,
                this.DurationSpan
            });
        }
    }
}
