// Stand-in for the Google Play Games plug-in: sign-in is a local player that succeeds unless a test refuses it (PlayGamesPlatform.RefuseSignIn), saved games are files in "savedgames" under Application.persistentDataPath, answered on a later frame, and the leaderboard UI is a logged line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        readonly PlayGamesClientConfiguration configuration;
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly LocalSavedGameClient savedGameClient;

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
            savedGameClient = new LocalSavedGameClient(user);
        }

        /// <summary>
        /// When true, sign-in and sign-out are logged.
        /// </summary>
        public static bool DebugLogEnabled { get; set; }

        /// <summary>
        /// When set (by a test's own call), sign-in is refused: Authenticate answers false.
        /// </summary>
        public static bool RefuseSignIn { get; set; }

        /// <summary>
        /// The platform made by InitializeInstance; without that call, one with saved games off.
        /// </summary>
        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform(new PlayGamesClientConfiguration(false));
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes a new platform, signed out, with this configuration.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        /// <summary>
        /// Makes the platform Social.Active.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>
        /// Throws InvalidOperationException unless the configuration enabled saved games.
        /// </summary>
        public ISavedGameClient SavedGame
        {
            get
            {
                if (!configuration.EnableSavedGames)
                {
                    throw new InvalidOperationException("Saved games are not enabled: build the configuration with EnableSavedGames()");
                }
                return savedGameClient;
            }
        }

        public void SignOut()
        {
            user.SignOut();
        }

        /// <summary>
        /// Writes a line with the leaderboard id. Ignored, with a line saying so, when signed out.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (!user.authenticated)
            {
                Debug.Log("PlayGamesPlatform.ShowLeaderboardUI " + leaderboardId + " ignored: not signed in");
                return;
            }
            Debug.Log("PlayGamesPlatform.ShowLeaderboardUI " + leaderboardId);
        }

        /// <summary>
        /// Writes a line with the score; the callback gets true when signed in, else false.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            Debug.Log("PlayGamesPlatform.ReportScore " + score + " to " + board + (ok ? "" : " failed: not signed in"));
            if (callback != null)
            {
                callback(ok);
            }
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        bool signedIn;

        internal PlayGamesLocalUser()
        {
        }

        public string userName
        {
            get { return "Local player"; }
        }

        public string id
        {
            get { return "local"; }
        }

        public bool authenticated
        {
            get { return signedIn; }
        }

        /// <summary>
        /// Signs in at once; the callback gets true before this returns (false when refused).
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            if (PlayGamesPlatform.RefuseSignIn)
            {
                Debug.Log("PlayGamesPlatform: sign-in refused");
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }
            signedIn = true;
            if (PlayGamesPlatform.DebugLogEnabled)
            {
                Debug.Log("PlayGamesPlatform: signed in as " + userName);
            }
            if (callback != null)
            {
                callback(true);
            }
        }

        internal void SignOut()
        {
            signedIn = false;
            if (PlayGamesPlatform.DebugLogEnabled)
            {
                Debug.Log("PlayGamesPlatform: signed out");
            }
        }
    }

    /// <summary>
    /// Saved games as files: NAME.bin holds the data, NAME.json the description, played time and
    /// last change, NAME.png the cover image when one was given. Every call answers on a later
    /// frame, as the plug-in does, and answers AuthenticationError when the user is signed out.
    /// </summary>
    class LocalSavedGameClient : ISavedGameClient
    {
        // The file names a saved game may have.
        static readonly Regex ValidFilename = new Regex(@"^[a-zA-Z0-9\-._~]{1,100}$");

        readonly PlayGamesLocalUser user;

        internal LocalSavedGameClient(PlayGamesLocalUser user)
        {
            this.user = user;
        }

        static void Answer(Action answer)
        {
            PlayGamesHelperObject.RunOnGameThread(answer);
        }

        static string Folder
        {
            get { return Path.Combine(Application.persistentDataPath, "savedgames"); }
        }

        static string PathOf(string filename, string extension)
        {
            return Path.Combine(Folder, filename + extension);
        }

        public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
        {
            List<ISavedGameMetadata> games = new List<ISavedGameMetadata>();
            SavedGameRequestStatus status = SavedGameRequestStatus.Success;
            if (!user.authenticated)
            {
                status = SavedGameRequestStatus.AuthenticationError;
            }
            else
            {
                try
                {
                    games.AddRange(ReadAll());
                }
                catch (Exception e)
                {
                    Debug.Log("PlayGamesPlatform: listing saved games failed: " + e.Message);
                    games.Clear();
                    status = SavedGameRequestStatus.InternalError;
                }
            }
            Answer(() => callback(status, games));
        }

        /// <summary>
        /// There is no picker here. It answers SavedGameSelected with the most recently changed
        /// saved game when there is one. With none, it answers SavedGameSelected with a blank,
        /// unnamed saved game (the "create new" slot) if showCreateSaveUI is set, and UserClosedUI
        /// with null otherwise.
        /// </summary>
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI,
            bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated)
            {
                Debug.Log("PlayGamesPlatform.ShowSelectSavedGameUI " + uiTitle + ": not signed in");
                Answer(() => callback(SelectUIStatus.AuthenticationError, null));
                return;
            }
            List<LocalSavedGameMetadata> games;
            try
            {
                games = ReadAll();
            }
            catch (Exception e)
            {
                Debug.Log("PlayGamesPlatform.ShowSelectSavedGameUI " + uiTitle + ": listing failed: " + e.Message);
                Answer(() => callback(SelectUIStatus.InternalError, null));
                return;
            }
            if (games.Count > 0)
            {
                Debug.Log("PlayGamesPlatform.ShowSelectSavedGameUI " + uiTitle + ": selected " + games[0].Filename);
                Answer(() => callback(SelectUIStatus.SavedGameSelected, games[0]));
            }
            else if (showCreateSaveUI)
            {
                Debug.Log("PlayGamesPlatform.ShowSelectSavedGameUI " + uiTitle + ": selected a new saved game");
                Answer(() => callback(SelectUIStatus.SavedGameSelected, new LocalSavedGameMetadata("", "", TimeSpan.Zero, DateTime.MinValue, false)));
            }
            else
            {
                Debug.Log("PlayGamesPlatform.ShowSelectSavedGameUI " + uiTitle + ": no saved games, closed");
                Answer(() => callback(SelectUIStatus.UserClosedUI, null));
            }
        }

        /// <summary>
        /// Answers with the open saved game of that name: the stored one, or a new empty one that
        /// is written on its first CommitUpdate. A name that is empty, longer than 100 characters
        /// or has characters other than letters, digits and -._~ gives BadInputError.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated)
            {
                Answer(() => callback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            if (filename == null || !ValidFilename.IsMatch(filename))
            {
                Answer(() => callback(SavedGameRequestStatus.BadInputError, null));
                return;
            }
            LocalSavedGameMetadata game;
            try
            {
                game = Read(filename);
            }
            catch (Exception e)
            {
                Debug.Log("PlayGamesPlatform: opening saved game " + filename + " failed: " + e.Message);
                Answer(() => callback(SavedGameRequestStatus.InternalError, null));
                return;
            }
            if (game == null)
            {
                game = new LocalSavedGameMetadata(filename, "", TimeSpan.Zero, DateTime.UtcNow, true);
            }
            else
            {
                game.IsOpen = true;
            }
            Answer(() => callback(SavedGameRequestStatus.Success, game));
        }

        /// <summary>
        /// Writes the data and the updated description, played time and cover image. The saved
        /// game must be open (from OpenWithAutomaticConflictResolution); it is closed afterwards
        /// and the answer is its new, closed metadata.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated)
            {
                Answer(() => callback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            LocalSavedGameMetadata game = metadata as LocalSavedGameMetadata;
            if (game == null || !game.IsOpen || updateForMetadata == null || updatedBinaryData == null)
            {
                Answer(() => callback(SavedGameRequestStatus.BadInputError, null));
                return;
            }
            string description = updateForMetadata.IsDescriptionUpdated ? updateForMetadata.UpdatedDescription ?? "" : game.Description;
            TimeSpan played = updateForMetadata.IsPlayedTimeUpdated ? updateForMetadata.UpdatedPlayedTime.Value : game.TotalTimePlayed;
            LocalSavedGameMetadata written = new LocalSavedGameMetadata(game.Filename, description, played, DateTime.UtcNow, false);
            try
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllBytes(PathOf(game.Filename, ".bin"), updatedBinaryData);
                if (updateForMetadata.IsCoverImageUpdated && updateForMetadata.UpdatedPngCoverImage != null)
                {
                    File.WriteAllBytes(PathOf(game.Filename, ".png"), updateForMetadata.UpdatedPngCoverImage);
                }
                SavedGameRecord record = new SavedGameRecord();
                record.Description = written.Description;
                record.TotalTimePlayedSeconds = written.TotalTimePlayed.TotalSeconds;
                record.LastModifiedUtc = written.LastModifiedTimestamp;
                File.WriteAllText(PathOf(game.Filename, ".json"), JsonSerializer.Serialize(record));
            }
            catch (Exception e)
            {
                Debug.Log("PlayGamesPlatform: writing saved game " + game.Filename + " failed: " + e.Message);
                Answer(() => callback(SavedGameRequestStatus.InternalError, null));
                return;
            }
            game.IsOpen = false;
            Answer(() => callback(SavedGameRequestStatus.Success, written));
        }

        /// <summary>
        /// Answers with the stored bytes, or null when nothing was written under that name yet.
        /// The saved game must be open.
        /// </summary>
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!user.authenticated)
            {
                Answer(() => completedCallback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            LocalSavedGameMetadata game = metadata as LocalSavedGameMetadata;
            if (game == null || !game.IsOpen)
            {
                Answer(() => completedCallback(SavedGameRequestStatus.BadInputError, null));
                return;
            }
            byte[] data = null;
            try
            {
                string path = PathOf(game.Filename, ".bin");
                if (File.Exists(path))
                {
                    data = File.ReadAllBytes(path);
                }
            }
            catch (Exception e)
            {
                Debug.Log("PlayGamesPlatform: reading saved game " + game.Filename + " failed: " + e.Message);
                Answer(() => completedCallback(SavedGameRequestStatus.InternalError, null));
                return;
            }
            Answer(() => completedCallback(SavedGameRequestStatus.Success, data));
        }

        // All stored saved games, closed, the most recently changed first.
        static List<LocalSavedGameMetadata> ReadAll()
        {
            List<LocalSavedGameMetadata> games = new List<LocalSavedGameMetadata>();
            if (Directory.Exists(Folder))
            {
                foreach (string path in Directory.GetFiles(Folder, "*.json"))
                {
                    string filename = Path.GetFileNameWithoutExtension(path);
                    if (ValidFilename.IsMatch(filename))
                    {
                        games.Add(Read(filename));
                    }
                }
            }
            games.Sort((a, b) =>
            {
                int byTime = b.LastModifiedTimestamp.CompareTo(a.LastModifiedTimestamp);
                return byTime != 0 ? byTime : string.CompareOrdinal(a.Filename, b.Filename);
            });
            return games;
        }

        // The stored saved game of that name, closed, or null when there is none.
        static LocalSavedGameMetadata Read(string filename)
        {
            string path = PathOf(filename, ".json");
            if (!File.Exists(path))
            {
                return null;
            }
            SavedGameRecord record = JsonSerializer.Deserialize<SavedGameRecord>(File.ReadAllText(path));
            return new LocalSavedGameMetadata(filename, record.Description ?? "",
                TimeSpan.FromSeconds(record.TotalTimePlayedSeconds), record.LastModifiedUtc, false);
        }
    }

    // What NAME.json holds.
    class SavedGameRecord
    {
        public string Description { get; set; }
        public double TotalTimePlayedSeconds { get; set; }
        public DateTime LastModifiedUtc { get; set; }
    }

    class LocalSavedGameMetadata : ISavedGameMetadata
    {
        internal LocalSavedGameMetadata(string filename, string description, TimeSpan totalTimePlayed, DateTime lastModified, bool isOpen)
        {
            Filename = filename;
            Description = description;
            TotalTimePlayed = totalTimePlayed;
            LastModifiedTimestamp = lastModified;
            IsOpen = isOpen;
        }

        public bool IsOpen { get; internal set; }
        public string Filename { get; private set; }
        public string Description { get; private set; }
        public TimeSpan TotalTimePlayed { get; private set; }
        public DateTime LastModifiedTimestamp { get; private set; }

        public override string ToString()
        {
            return "[SavedGame " + Filename + ": \"" + Description + "\", played " + TotalTimePlayed
                + ", changed " + LastModifiedTimestamp.ToString("u") + (IsOpen ? ", open" : "") + "]";
        }
    }

    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    /// <summary>
    /// Runs the plug-in's answers on the game thread, in the next Update of a hidden object that
    /// survives scene loads.
    /// </summary>
    public class PlayGamesHelperObject : MonoBehaviour
    {
        static PlayGamesHelperObject instance;
        readonly List<Action> queue = new List<Action>();

        public static void RunOnGameThread(Action action)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("PlayGamesHelperObject");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PlayGamesHelperObject>();
            }
            instance.queue.Add(action);
        }

        void Update()
        {
            Action[] run = queue.ToArray();
            queue.Clear();
            foreach (Action action in run)
            {
                action();
            }
        }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        internal PlayGamesClientConfiguration(bool enableSavedGames)
        {
            EnableSavedGames = enableSavedGames;
        }

        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            bool enableSavedGames;

            public Builder EnableSavedGames()
            {
                enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(enableSavedGames);
            }
        }
    }

    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

    /// <summary>
    /// Success values are above 0, failures below.
    /// </summary>
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        InternalError = -1,
        NotAuthorized = -2,
        Timeout = -3
    }

    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public enum CommonStatusCodes
    {
    }

    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public class PlayerStats
    {
    }

    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public enum Gravity
    {
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient
    {
        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI,
            bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);

        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
        string Description { get; }
        TimeSpan TotalTimePlayed { get; }
        DateTime LastModifiedTimestamp { get; }
    }

    public enum SavedGameRequestStatus
    {
        Success = 1,
        InternalError = -1,
        BadInputError = -2,
        AuthenticationError = -3
    }

    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2,
        InternalError = -1,
        AuthenticationError = -2
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged
    }

    public class SavedGameMetadataUpdate
    {
        SavedGameMetadataUpdate(Builder builder)
        {
            IsDescriptionUpdated = builder.descriptionUpdated;
            UpdatedDescription = builder.description;
            IsPlayedTimeUpdated = builder.playedTime.HasValue;
            UpdatedPlayedTime = builder.playedTime;
            IsCoverImageUpdated = builder.coverImageUpdated;
            UpdatedPngCoverImage = builder.pngCoverImage;
        }

        public bool IsDescriptionUpdated { get; private set; }
        public string UpdatedDescription { get; private set; }
        public bool IsPlayedTimeUpdated { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }
        public bool IsCoverImageUpdated { get; private set; }
        public byte[] UpdatedPngCoverImage { get; private set; }

        public class Builder
        {
            internal bool descriptionUpdated;
            internal string description;
            internal TimeSpan? playedTime;
            internal bool coverImageUpdated;
            internal byte[] pngCoverImage;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                descriptionUpdated = true;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                playedTime = newPlayedTime;
                return this;
            }

            public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage)
            {
                pngCoverImage = newPngCoverImage;
                coverImageUpdated = true;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate(this);
            }
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public class Status
    {
    }

    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public class PendingResult<R>
    {
    }

    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    // Named by the game's plug-in glue (src/BlendModes/Stubs.cs) only.
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
