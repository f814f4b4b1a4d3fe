/*
 * Delegate type for reporting a progress value for an id, with a bool callback.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;

    internal delegate void ReportProgress(string id, double progress,
            System.Action<bool> callback);
}
