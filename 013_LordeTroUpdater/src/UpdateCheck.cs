/*
 * Decides which online version, if any, to download. First it re-creates the scheduled task when
 * the stored task version differs from the constant. It then returns null unless auto update is
 * on, the online version is newer than the local one, and LastUpdateAttempts allows this
 * local-to-online pair. A pair that passes is recorded as attempted before it is returned.
 */
using System;

namespace LordeTro.Updater
{
    public class UpdateCheck
    {
        private const string ScheduledTaskVersion = "1.0.1";

        public static string GetVersionToDownload()
        {
            if (UpdaterState.ReadState().ScheduledTaskVersion != ScheduledTaskVersion)
                Repository.CreateUpdaterScheduledTask();

            if (!Repository.IsAutoUpdateEnabled())
            {
                Logger.Log("Auto update is disabled.");
                return null;
            }

            var onlineVersion = Repository.GetOnlineVersion()?.Trim();
            var localVersion = Repository.GetLocalVersion();
            Logger.Log($"Local version: {localVersion}, online version: {onlineVersion}");
            // Version compares numerically, so "1.10" is newer than "1.9". A malformed string
            // throws, which App then logs.
            if (onlineVersion == null || localVersion == null || new Version(onlineVersion) <= new Version(localVersion))
                return null;

            var attempts = new LastUpdateAttempts();
            if (!attempts.CanTryUpdate(localVersion, onlineVersion))
            {
                Logger.Log($"Update from {localVersion} to {onlineVersion} was already tried.");
                return null;
            }

            attempts.AddAttempt(localVersion, onlineVersion);
            return onlineVersion;
        }
    }
}
