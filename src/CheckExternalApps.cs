/*
 * Keeps the share and social app entries set up in the inspector, reorders them for some detected
 * countries, and records on each entry whether its app can be launched on the device. Init must
 * run before the installed flags mean anything. It clears the iOS flags for Facebook and Twitter,
 * applies a country order, then checks installation. The check is repeated on every application
 * pause and resume. Other components reach the list through the static instance and query single
 * apps with the two lookup methods.
 */
using System;
using Malee;
using UnityEngine;
using UnityEngine.UI;

public class CheckExternalApps : MonoBehaviour
{
	/// <summary>
	/// One configurable app entry: a primary package id, alternative package ids tried in turn, an
	/// iOS id, and flags filled in at runtime or set in the inspector.
	/// </summary>
	[Serializable]
	public class ExternalApps
	{
		public appList appName;
		public string appBundle;
		public string[] appBundle2;
		public string appBundleIOS;
		public bool installed;
		/// <summary>
		/// When set, the entry counts as installed without any package lookup.
		/// </summary>
		public bool defaultHas;
		public bool disabledForIOS;
	}

	[Serializable]
	public class ExternalAppsFinal : ReorderableArray<ExternalApps>
	{
	}

	public enum appList
	{
		Facebook = 0,
		FacebookKompanija = 1,
		Twitter = 2,
		TwitterKompanija = 3,
		Instagram = 4,
		InstagramKompanija = 5,
		Viber = 6,
		Line = 7,
		Invite = 8,
        DefaultShare = 9,
		VK = 10,
		Youtube = 11,
		Emma = 12,    
		Masha = 13,   
		Oscar = 14,   
		LadyDog = 15, 
		TalkingSanta = 16,
		SantaClaus = 17, 
		Telegram = 18,
		Kimmy = 19, 
		Anna = 20, 
		PregnantEmma = 21, 
		KAKAO_TALK = 22,
		OK = 23,
		Loui = 24,
		Google = 25
	}

	public static CheckExternalApps _instanca;

	[Reorderable]
	public ExternalAppsFinal extApps;
	public appList[] KoreaJapanExternalAppsOrder;
	public appList[] RusiaExternalAppsOrder;

	public CheckExternalApps()
	{
		_instanca = this;
	}
		
	public void Init()
	{
        SetUpForIOS(false);

        GeoLocationHelper.DetectedCountry detectedCountry = GeoLocationHelper.geoLocationHelper.ReturnCountryForShare();
		Debug.Log("log_event user country=" + detectedCountry);

		// Listed apps move to the front in the order of RusiaExternalAppsOrder. Each match is
		// removed from extApps, so a repeated order entry finds nothing the second time, and
		// entries not listed keep their relative order after them. Example: [Facebook, VK,
		// Telegram] with order [VK, Telegram] becomes [VK, Telegram, Facebook].
		if (detectedCountry == GeoLocationHelper.DetectedCountry.RUSSIA)
		{
			ExternalAppsFinal externalAppsFinal = new ExternalAppsFinal();

			for (int i = 0; i < RusiaExternalAppsOrder.Length; i++)
			{
				for (int j = 0; j < extApps.Length; j++)
				{
					if (RusiaExternalAppsOrder[i] == extApps[j].appName)
					{
						externalAppsFinal.Add(extApps[j]);
						extApps.Remove(extApps[j]);
						break;
					}
				}
			}

			for (int i = 0; i < extApps.Length; i++)
			{
				externalAppsFinal.Add(extApps[i]);
			}

			extApps = externalAppsFinal;
		}
		else if (detectedCountry == GeoLocationHelper.DetectedCountry.KOREA || detectedCountry == GeoLocationHelper.DetectedCountry.JAPAN)
		{
			ExternalAppsFinal externalAppsFinal = new ExternalAppsFinal();

			for (int i = 0; i < KoreaJapanExternalAppsOrder.Length; i++)
			{
				for (int j = 0; j < extApps.Length; j++)
				{
					if (KoreaJapanExternalAppsOrder[i] == extApps[j].appName)
					{
						externalAppsFinal.Add(extApps[j]);
						extApps.Remove(extApps[j]);
						break;
					}
				}
			}

			for (int i = 0; i < extApps.Length; i++)
			{
				externalAppsFinal.Add(extApps[i]);
			}

			extApps = externalAppsFinal;
		}

		CheckInstalledApps();
	}

	void SetUpForIOS(bool arg)
	{
		for (int i = 0; i < extApps.Length; i++)
		{
			if (extApps[i].appName == (appList.Facebook))
			{
				extApps[i].disabledForIOS = arg;
			}

			if (extApps[i].appName == appList.Twitter)
			{
				extApps[i].disabledForIOS= arg;
			}
		}
	}

	void CheckInstalledApps()
	{
		for(int i = 0; i < extApps.Length; i++)
		{
			// An entry is installed if its primary package has a launch intent or defaultHas is
			// set. Otherwise the alternatives are tried, and the first one found stops the search.
			if (IsAppInstalled(extApps[i].appBundle) || extApps[i].defaultHas)
			{
				extApps[i].installed = true;
			}
			else if(extApps[i].appBundle2.Length > 0)
			{
				for (int j = 0; j < extApps[i].appBundle2.Length; j++)
				{
					if (IsAppInstalled(extApps[i].appBundle2[j]))
					{
						extApps[i].installed = true;
						break;
					}
					else
					{
						extApps[i].installed = false;
					}
				}
			}
			else
			{
				extApps[i].installed = false;
			}
		}
	}

	public bool ifAppInstalled(appList arg)
	{
		// If no entry has this name, index stays 0 and the first entry's flag is returned.
		int index = 0;
		for (int i = 0; i < extApps.Length; i++)
		{
			if(extApps[i].appName == arg)
			{
				index = i;
				break;
			}
		}
		if(extApps[index].installed)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool ifAppDisabledForIOS(appList arg)
	{
		int index = 0;
		for (int i = 0; i < extApps.Length; i++)
		{
			if (extApps[i].appName == arg)
			{
				index = i;
				break;
			}
		}
		if (extApps[index].disabledForIOS)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Runs on both pause and resume, so apps installed or removed while in the background show up
	/// on return.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		CheckInstalledApps();
	}

	public bool IsAppInstalled(string bundleID)
	{
		// Asks the Android package manager for a launch intent; a null result or a caught
		// exception both count as not installed.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

		Debug.Log(" ********LaunchOtherApp ");
		AndroidJavaObject launchIntent = null;
		//if the app is installed, no errors. Else, doesn't get past next line
		try
		{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
		}
		catch (Exception ex)
		{
			Debug.Log("exception" + ex.Message);
		}

		if (launchIntent == null)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
}
