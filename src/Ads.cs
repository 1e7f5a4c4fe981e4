using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;
using ChartboostSDK;

public class Ads : MonoBehaviour
{
	[SerializeField] private string UnityID_Android;
	[SerializeField] private string UnityID_IOS;
	[SerializeField] private string AdmobID_Android;
	[SerializeField] private string AdmobID_IOS;
	[SerializeField] private string vungleID;
	[SerializeField] private bool enableTestMode;     // Set in inspector to use Test Mode
	InterstitialAd interstitial;
	string admobID;

	public enum AdsType { Unity, Admob, Chartboost, Vungle, Other }

	AdsType adsType;

	[SerializeField] private int adsEvery;
    private int adsCount;


    [SerializeField] private int adsCrossPromotionEvery;
    private int adsCPCount;
    private int countTryCrossPromotion;

	public static Ads instance = null;

    bool firstTime = true;


	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			Inits();
		}
		else if (instance != this)
			Destroy(gameObject);
	}

	void Start()
	{
		adsCount = 0;
        adsCPCount = 0;
        countTryCrossPromotion = 0;
	}
	public void Inits()
	{
		InitUnityAds();
		InitAdmobAds();
		InitChartBoostAds();
	}
	//InitAds
	void InitUnityAds()
	{
		string gameId = null;
        #if UNITY_ANDROID
		gameId = UnityID_Android;
        #elif UNITY_IPHONE
        gameId = UnityID_IOS;
        #endif
		if (string.IsNullOrEmpty(gameId))
		{
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
			return;
		}
		if (!Advertisement.isSupported)
		{
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
			return;
		}
		if (Advertisement.isInitialized)
		{
			Debug.Log("Unity Ads is already initialized."); return;
		}
		Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.",
		                      gameId, enableTestMode ? "enabled" : "disabled"));
		Advertisement.Initialize(gameId, enableTestMode);
	}
	void InitAdmobAds()
	{
		Debug.Log("Init Admob ...");
        #if UNITY_ANDROID
		admobID = AdmobID_Android;
        #elif UNITY_IPHONE
        admobID = AdmobID_IOS;
        #endif
		RequestAdmobInterstitial();
	}
	void InitChartBoostAds()
	{
		Debug.Log("Init Chartboost ...");
		Chartboost.setAutoCacheAds(true);
		Chartboost.cacheInterstitial(CBLocation.Default);
	}
	void InitVungleAds()
	{

	}

	void RequestAdmobInterstitial()
	{
		Debug.Log("Request Admob");
			
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(admobID);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	void RequestChartBoostIntertitial()
	{
		Debug.Log("Request ChartBoost");
		if (!Chartboost.hasInterstitial(CBLocation.Default))
			Chartboost.cacheInterstitial(CBLocation.Default);
	}

	public void RequestAds(AdsType type = AdsType.Unity)
	{
		Debug.Log("Request ads ...");
		Debug.Log(adsType);
		adsType = type;
		if (adsType == AdsType.Admob)
			RequestAdmobInterstitial();
		if (adsType == AdsType.Chartboost)
			RequestChartBoostIntertitial();
	}

	void ShowAdMob()
	{
		Debug.Log("Show Admob");
		if (interstitial != null && interstitial.IsLoaded())
		{
			Debug.Log("Showing ...AdMob");
			interstitial.Show();
		}
	}

	void ShowUnityAds()
	{
		Debug.Log("Show Unity Ads");
		if (Advertisement.IsReady())
		{
			Debug.Log("Showing ...Unity Ads");
			Advertisement.Show();
		}
		else
		{
			ShowAdMob();
		}
	}

	void ShowChartBoostAds()
	{
		Debug.Log("Show ChartBoost Ads");
		if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		else
		{
			ShowUnityAds();
		}
	}

	void ShowVungleAds()
	{
		Debug.Log("Show Vungle Ads");

	}

	public void ShowAds(AdsType type = AdsType.Unity)
	{
		adsType = type;
		switch (adsType)
		{
			case AdsType.Unity: ShowUnityAds(); break;
			case AdsType.Admob: ShowAdMob(); break;
			case AdsType.Chartboost: ShowChartBoostAds(); break;
			case AdsType.Vungle: ShowAdMob(); break;
			case AdsType.Other: break;
		}
	}

	public void RequestRadomAds()
	{
		int nums = UnityEngine.Random.Range(1, 6);
		switch (nums)
		{
			case 1: adsType = AdsType.Admob; RequestAdmobInterstitial(); break;
			case 2: adsType = AdsType.Unity; break;
			case 3: adsType = AdsType.Admob; RequestAdmobInterstitial(); break;
			case 4: adsType = AdsType.Unity; break;
			case 5: adsType = AdsType.Admob; RequestAdmobInterstitial(); break;
		}
		Debug.Log("Ads num : " + nums);
		Debug.Log(adsType);
	}

	public void ShowRandomAds()
	{
		switch (adsType)
		{
			case AdsType.Unity: ShowUnityAds(); break;
			case AdsType.Admob: ShowAdMob(); break;
			case AdsType.Chartboost: ShowChartBoostAds(); break;
			case AdsType.Vungle: ShowAdMob(); break;
			case AdsType.Other: break;
		}
	}

	public void CacheMoreApps()
	{
		Chartboost.cacheMoreApps(CBLocation.Default);
	}

	public void ShowMoreApps()
	{
		Chartboost.showMoreApps(CBLocation.Default);
	}

	public void CheckForAds()
	{
		Debug.Log("adsCount : " + adsCount);
		if (adsEvery == 1)
		{
			RequestRadomAds();
			Invoke("DelayShow", 4f);
		}
		else
		{
			adsCount++;
			if (adsCount == adsEvery - 1)
			{
				RequestRadomAds();
				Debug.Log("Check for ads -Request ads ...");
			}
			else
				if (adsCount == adsEvery)
				{
					Invoke("DelayShow", 2f);
					Debug.Log("Check for ads -Show ads ...");
					adsCount = 0;
				}
		}
	}

	void DelayShow()
	{
		ShowRandomAds();

	}

	//Unity Ads
	public void ShowRewardedAd(Action<ShowResult> showRewardCallback = null)
	{
		string zoneId = "rewardedVideo";

		if (!Advertisement.IsReady(zoneId))
		{
			Debug.Log(string.Format("Ads not ready for zone '{0}'", zoneId));
			return;
		}
		else
		{
			if (showRewardCallback == null)
			{
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show(zoneId, options);
			}
			else
			{
				var options = new ShowOptions { resultCallback = showRewardCallback };
				Advertisement.Show(zoneId, options);
			}
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}

	public void ShowCrossPromotionAds()
	{
        #if UNITY_ANDROID ||  UNITY_IPHONE

        Chartboost.showInterstitial(CBLocation.Default);

        #endif


    }

	public void CacheCrossPromotionAds()
	{
        #if UNITY_ANDROID ||  UNITY_IPHONE
       
        Chartboost.cacheInterstitial(CBLocation.Default);

        #endif
	}

	public void CheckForCrossPromotionAds()
	{
        Debug.Log("Check For Cross Promotion ...");
        if (firstTime)
        {
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                ShowCrossPromotionAds();
                Debug.Log("Show Cross Promotion Ads");
                adsCPCount = 0;
            }
            else
            {
                CacheCrossPromotionAds();
                adsCPCount = 0;
                StartCoroutine(_DelayShowCrossPromotionAds());
                Debug.Log("Cache Cross promotion Ads");
            }
            firstTime = false;
        }
        else
        {
            adsCPCount++;
            if (adsCrossPromotionEvery == adsCPCount)
            {
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    ShowCrossPromotionAds();
                    Debug.Log("Show Cross Promotion Ads");
                    adsCPCount = 0;
                }
                else
                {
                    CacheCrossPromotionAds();
                    adsCPCount = 0;
                    StartCoroutine(_DelayShowCrossPromotionAds());
                    Debug.Log("Cache Cross promotion Ads");
                }
            }
        }
            
		
	}

    IEnumerator _DelayShowCrossPromotionAds()
    {
        countTryCrossPromotion = 0;
        while (!Chartboost.hasInterstitial(CBLocation.Default))
        {
            countTryCrossPromotion++;
            if (countTryCrossPromotion < 30)
                yield return new WaitForSeconds(1f);
            else
                break;
		}
		
		if(Chartboost.hasInterstitial(CBLocation.Default))
			ShowCrossPromotionAds();

    }
}
