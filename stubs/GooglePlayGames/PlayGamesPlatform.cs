// Stand-in for the Google Play Games plugin, not its code: the sign-in service cannot be had here.
// Its user signs in at once; only a test's own call makes the next sign-in fail.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        /// <summary>Stand-in only: the next sign-in fails, as on a device with no connection.</summary>
        public static bool failNextSignIn;

        public bool authenticated { get; private set; }
        /// <summary>Stand-in only: the achievements screen was asked for.</summary>
        public bool achievementsShown { get; private set; }
        public ILocalUser localUser => this;

        public static void Activate() => Social.Active = new PlayGamesPlatform();

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !failNextSignIn;
            failNextSignIn = false;
            callback(authenticated);
        }

        public void SignOut() => authenticated = false;
        public void ShowAchievementsUI() => achievementsShown = true;
    }
}
