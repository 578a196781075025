/*
 * Delegate shape: identifier, double progress, and a bool-taking callback.
 */
using GooglePlayGames.BasicApi;
using System;
namespace GooglePlayGames
{
    internal delegate void ReportProgress(
        string id, double progress, Action<bool> callback);
}
