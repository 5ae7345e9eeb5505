/// <summary>
/// Named integer codes from 0 to 10, with None as 0.
/// </summary>
public enum AD {
	None = 0,
	AdMobInterstitial = 1,
	Chartboost = 2,
	ChartboostMoreApps = 3,
	Heyzap = 4,
	UnityAds = 5,
	RevMobInterstitial = 6,
	RevMobVideo = 7,
	AdColonyVideo = 8,
	LeadBoltInterstitial = 9,
	Ogury = 10,
}
