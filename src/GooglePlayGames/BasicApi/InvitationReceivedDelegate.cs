namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Delegate called when an invitation is received.
    /// </summary>
    ///
    /// <param name="invitation">the received invitation</param>
    /// <param name="shouldAutoAccept">
    /// should this invitation be accepted automatically
    /// </param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
