// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): a plug-in such as Google Play Games becomes Social.Active; until then a plain local platform answers.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        /// <summary>
        /// The platform the calls below go to. With none set (or after setting null) it is a
        /// fresh local platform.
        /// </summary>
        public static ISocialPlatform Active
        {
            get
            {
                if (active == null)
                {
                    active = new Local();
                }
                return active;
            }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IAchievement
    {
    }

    public interface IAchievementDescription
    {
    }

    public interface ILeaderboard
    {
    }

    public interface IScore
    {
    }

    /// <summary>
    /// The platform Social uses when no plug-in is active: its local user signs in at once, and
    /// a score report succeeds only when signed in.
    /// </summary>
    public class Local : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null)
            {
                callback(user.authenticated);
            }
        }
    }

    public class LocalUser : ILocalUser
    {
        bool signedIn;

        public string userName
        {
            get { return "Local player"; }
        }

        public string id
        {
            get { return "0"; }
        }

        public bool authenticated
        {
            get { return signedIn; }
        }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
