namespace GooglePlayGames.BasicApi
{
    using UnityEngine;
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// The delegate invoked when an invitation to a real time or turn based
    /// match is received.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        Invitation invitation,
        bool shouldAutoAccept);
}
