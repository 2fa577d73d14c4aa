// Stand-in for the ConsoliAds ad mediation SDK: prints each call; no real ad is shown. A rewarded
// video always plays to its end, raising onRewardedVideoAdCompletedEvent on the next frame.
using System;
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();
	public static event Action onRewardedVideoAdCompletedEvent;

	public string rateUsURL = "https://store.example/apps/details?id=com.example.trucks";
	public string moreFunURL = "https://store.example/apps/developer?id=example";

	static void Print(string call) { Console.WriteLine("ConsoliAds." + call); }

	public void initialize(bool userConsent) { Print("initialize(" + userConsent + ")"); }
	public void LoadRewarded(int sceneIndex) { Print("LoadRewarded(" + sceneIndex + ")"); }
	public void ShowInterstitial(int sceneIndex) { Print("ShowInterstitial(" + sceneIndex + ")"); }
	public void ShowBanner(int sceneIndex) { Print("ShowBanner(" + sceneIndex + ")"); }
	public void HideBanner() { Print("HideBanner()"); }
	public string RateUsURL() { return rateUsURL; }
	public string MoreFunURL() { return moreFunURL; }

	public void ShowRewardedVideo(int sceneIndex)
	{
		Print("ShowRewardedVideo(" + sceneIndex + ")");
		Engine.nextFrame.Add(() =>
		{
			Print("rewarded video completed");
			if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
		});
	}
}
