namespace Bralevan.Player.Forms
{
    /// <summary>
    /// Fills the top-left list for a view; run by SetTopLeftContentView while the list is hidden.
    /// </summary>
    public delegate void ViewStateDelegate();
}
