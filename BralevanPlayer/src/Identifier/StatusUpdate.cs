using System;

namespace Bralevan.Player.Identifier
{
    /// <summary>
    /// Message is a log line, Progress also carries a percentage, Complete marks the end of a
    /// file, group or the whole run.
    /// </summary>
    public enum StatusUpdateType
    {
        Message,
        Progress,
        Complete
    }

    public class StatusUpdateEventArgs : EventArgs
    {
        private readonly string _entry;
        private readonly StatusUpdateType _updateType;

        public StatusUpdateEventArgs(string entry, StatusUpdateType updateType) {
            _entry = entry;
            _updateType = updateType;
        }

        public string Entry { get { return _entry; } }
        public StatusUpdateType UpdateType { get { return _updateType; } }
    }

    public class FileStatusUpdateEventArgs : StatusUpdateEventArgs
    {
        private readonly IdentifierFile _file;

        public FileStatusUpdateEventArgs(IdentifierFile file, string entry, StatusUpdateType updateType) : base(entry, updateType) {
            _file = file;
        }

        public IdentifierFile File { get { return _file; } }
    }

    public class GroupStatusUpdateEventArgs : StatusUpdateEventArgs
    {
        private readonly IdentifierGroup _group;
        private readonly int _progress;

        /// <summary>
        /// Progress is a percentage of the group's work, or -1 when the update carries none.
        /// </summary>
        public GroupStatusUpdateEventArgs(IdentifierGroup group, string entry, StatusUpdateType updateType, int progress) : base(entry, updateType) {
            _group = group;
            _progress = progress;
        }

        public IdentifierGroup Group { get { return _group; } }
        public int Progress { get { return _progress; } }
    }
}
