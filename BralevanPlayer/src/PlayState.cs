namespace Bralevan.Player {
    /// <summary>
    /// The player's state as the interface sees it; player states with no match here are Unknown.
    /// </summary>
    public enum PlayState {
        Unknown,
        Stop,
        Pause,
        Play,
        End
    }
}
