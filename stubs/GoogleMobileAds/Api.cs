// Stand-ins of the ad plug-in's types that src/GoogleMobileAds/Common names (not its code). Ad
// services are not rebuilt: nothing in the game loads or shows an ad.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
