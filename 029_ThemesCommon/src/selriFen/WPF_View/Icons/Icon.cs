/*
 * Wraps System.Drawing icons in three holders. The base holds one static icon. One variant adds an
 * ordered frame list, a cyclic flag and an interval. The other pairs the static icon with a
 * warning version. Only the interval can change after construction.
 */
using System.Collections.Generic;

namespace selriFen.WPF_View.Icons
{
    using System.Drawing;

    public class Icon
    {
        private readonly System.Drawing.Icon _staticIcon;

        public Icon(System.Drawing.Icon staticIcon)
        {
            _staticIcon = staticIcon;
        }

        public System.Drawing.Icon StaticIcon
        {
            get { return _staticIcon; }
        }
    }

    public class AnimatedIcon : Icon
    {
        private readonly IList<System.Drawing.Icon> _icons;
        private readonly bool _cyclic;
        /// <summary>
        /// Not readonly, unlike the other fields, because Interval has a setter.
        /// </summary>
        private int _interval;

        public AnimatedIcon(System.Drawing.Icon staticIcon, IList<System.Drawing.Icon> icons, int interval, bool cyclic) : base(staticIcon)
        {
            _icons = icons;
            _cyclic = cyclic;
            _interval = interval;
        }

        public IList<System.Drawing.Icon> Icons
        {
            get { return _icons; }
        }

        public bool Cyclic
        {
            get { return _cyclic; }
        }

        /// <summary>
        /// Reads the list's Count directly, so a null icons list makes this getter throw.
        /// </summary>
        public int IconsCount
        {
            get { return _icons.Count; }
        }

        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
    }

    public class IconWithPossiblyWarning : Icon
    {
        private readonly System.Drawing.Icon _iconWithWarning;

        public IconWithPossiblyWarning(System.Drawing.Icon staticIcon, System.Drawing.Icon iconWithWarning) : base(staticIcon)
        {
            _iconWithWarning = iconWithWarning;
        }

        public System.Drawing.Icon IconWithWarning
        { get { return _iconWithWarning; } }
    }
}
