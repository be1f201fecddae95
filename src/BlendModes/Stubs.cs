#pragma warning disable
using System;
namespace BlendModes
{
    public enum BlendMode
    {
/// <summary>
/// Values are explicit, so casts to and from int stay fixed even if members are reordered.
/// </summary>
Normal = 0,
Darken = 1,
Multiply = 2,
ColorBurn = 3,
LinearBurn = 4,
DarkerColor = 5,
Lighten = 6,
Screen = 7,
ColorDodge = 8,
LinearDodge = 9,
LighterColor = 10,
Overlay = 11,
SoftLight = 12,
HardLight = 13,
VividLight = 14,
LinearLight = 15,
PinLight = 16,
HardMix = 17,
Difference = 18,
Exclusion = 19,
Subtract = 20,
Divide = 21,
    }
    public enum ObjectType
    {
Unknown = 0,
UIDefault = 1,
UIDefaultFont = 2,
SpriteDefault = 3,
MeshDefault = 4,
ParticleDefault = 5,
    }
    public enum RenderMode
    {
Grab = 0,
UnifiedGrab = 1,
Framebuffer = 2,
    }
}
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        global::Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
    /// <summary>
    /// The constraint admits only Result implementations, so onResult can always call getStatus on
    /// its argument.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R result);
    }
}
namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
        float getAverageSessionLength();
        float getChurnProbability();
        int getDaysSinceLastPlayed();
        int getNumberOfPurchases();
        int getNumberOfSessions();
        float getSessionPercentile();
        float getSpendPercentile();
        float getSpendProbability();
        float getHighSpenderProbability();
        float getTotalSpendNext28Days();
    }
    public interface Stats
    {
        global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient apiClient, bool forceReload);
    }
    /// <summary>
    /// Extends Result, so an implementation must supply both getStatus and getPlayerStats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
    {
        global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
    }
}
namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(global::GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);
        global::GooglePlayGames.TokenClient CreateTokenClient(bool reset);
        /// <summary>
        /// Returns nothing; the stats reach the caller only through the callback, paired with a
        /// status code.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<global::GooglePlayGames.BasicApi.CommonStatusCodes, global::GooglePlayGames.BasicApi.PlayerStats> callback);
        void SetGravityForPopups(System.IntPtr apiClient, global::GooglePlayGames.BasicApi.Gravity gravity);
    }
}
namespace GooglePlayGames
{
    /// <summary>
    /// Progress is passed as a double, and the outcome comes back through the bool callback rather
    /// than a return value.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
#pragma warning restore
