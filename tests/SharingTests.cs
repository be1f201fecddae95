using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

// Sharing, promotion and the country lookup. The country service is a tiny local server.
public class SharingTests : MainSceneTest
{
    // Relaunches with the country service at the given address, and waits (bounded) until the lookup has run Init.
    void LaunchWithCountryService(string url)
    {
        Environment.SetEnvironmentVariable("GEO_SERVICE_URL", url);
        try
        {
            Relaunch();
            for (int i = 0; i < 500 && !Host.Log.Any(l => l.StartsWith("log_event user country=")); i++) { Thread.Sleep(10); Host.Frame(); }
        }
        finally { Environment.SetEnvironmentVariable("GEO_SERVICE_URL", null); }
    }

    // Opens the get-hint screen with no hints left and reads the like/share offer on it.
    static string HintOffer()
    {
        PlayerPrefs.SetInt("hintsLeft", 0);
        Tap("PlayButton");
        Tap("HelpButton");
        Tap("UseHintButton");
        return Find("LikeForHintText").GetComponent<Text>().text;
    }

    [Fact]
    public void TheLookupStoresTheCountryAndTheOffersFollowIt()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using (HttpListener service = new HttpListener())
        {
            service.Prefixes.Add("http://127.0.0.1:" + port + "/");
            service.Start();
            service.GetContextAsync().ContinueWith(t =>
            {
                byte[] body = Encoding.UTF8.GetBytes("{\"status\":\"success\",\"countryCode\":\"RU\"}");
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            LaunchWithCountryService("http://127.0.0.1:" + port + "/json");
        }
        Assert.Equal("RU", PlayerPrefs.GetString("zemlja"));

        // Facebook and VK are installed while the game is in the background.
        Host.InstalledApps.Add("com.facebook.katana");
        Host.InstalledApps.Add("com.vkontakte.android");
        Host.Pause(true);
        Host.Pause(false);
        Assert.Equal("Visit VK", HintOffer());
        Tap("LikeForHintButton");
        Assert.Contains("CallFollowVK()", Host.ActivityCalls);
        Tap("AskUsButton");
        Assert.Contains("CallFollowGameVK()", Host.ActivityCalls);
        NoExceptions();
    }

    [Fact]
    public void WithNoServiceNothingIsStoredAndTheOffersStillLoad()
    {
        LaunchWithCountryService("http://127.0.0.1:9/json");
        Assert.False(PlayerPrefs.HasKey("zemlja"));
        Assert.Equal("Invite friends", HintOffer());
        Tap("AskUsButton");
        Assert.Contains("VisitGamePage()", Host.ActivityCalls);
        NoExceptions();
    }
}
