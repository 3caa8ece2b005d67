/// <summary>
/// Plain enums for analytics provider, Android store, ad network, banner size and video zone type;
/// AdNetwork numbers are set by hand and skip 1 and 3.
/// </summary>
public enum Analytics
{
	NoAnalytics,
	Google,
	Flurry
}

public enum AndroidStore
{
	Google = 1,
	Amazon
}

public enum AdNetwork
{
	EMPTY = -1,
	ADMOBINTERSTITIAL = 0,
	LEADBOLTINTERSTITIAL = 2,
	LEADBOLTVIDEO = 4,
	CHARTBOOST = 5,
	CHARTBOOSTMOREAPPS = 6,
	HEYZAP = 7,
	REVMOB = 8,
	ADCOLONY = 9,
	UNITYADS = 10,
}

public enum BannerSize
{
	Banner,
	MediumRectangle,
	IABBanner,
	Leaderboard,
	SmartBanner
};

public enum ADCVideoZoneType
{ 
	None,
	Interstitial,
	V4VC
};
