/*
 * Event argument types for the player's events. EventArgs<T> stores one read-only value passed to
 * its constructor and shows it only to subclasses as Value, which each subclass republishes under
 * a named property. IndexChangedEventArgs derives directly from System.EventArgs because it
 * carries three values.
 */
using System.Drawing.Drawing2D;

namespace Bralevan.Player {
    public abstract class EventArgs<T> : System.EventArgs {
        private readonly T _t;

        protected EventArgs(T t) {
            _t = t;
        }

        /// <summary>
        /// Protected, so only subclasses can read it; they expose it under names such as Drive,
        /// State or Status.
        /// </summary>
        protected T Value {
            get { return _t; }
        }
    }

    public class CdMediaChangedEventArgs : EventArgs<string> {
        public CdMediaChangedEventArgs(string drive) : base(drive) {}

        public string Drive {
            get { return Value; }
        }
    }

    public class PlayStateChangedEventArgs : EventArgs<PlayState> {
        public PlayStateChangedEventArgs(PlayState state) : base(state) {}

        public PlayState State {
            get { return Value; }
        }
    }

    public class StatusChangedEventArgs : EventArgs<string> {
        public StatusChangedEventArgs(string status) : base(status) {}

        public string Status {
            get { return Value; }
        }
    }

    /// <summary>
    /// Index is -1 when no track is current.
    /// </summary>
    public class IndexChangedEventArgs : System.EventArgs {
        private readonly int _index;
        private readonly bool _isFirst;
        private readonly bool _isLast;

        public IndexChangedEventArgs(int index, bool isFirst, bool isLast) {
            _index = index;
            _isFirst = isFirst;
            _isLast = isLast;
        }

        public int Index {
            get { return _index; }
        }

        public bool IsFirst {
            get { return _isFirst; }
        }

        public bool IsLast {
            get { return _isLast; }
        }
    }

}
