using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Delegate to handle a game invitation being received.
    /// When an invitation is received (or when the user taps on a notification,
    /// and accepts the invitation associated with that notification), this
    /// delegate is called.
    /// </summary>
    /// <param name="invitation">The invitation that we just received.</param>
    /// <param name="shouldAutoAccept">Whether or not we should auto-accept the invitation.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
