/*
 * Groups static readonly Android ad identifiers for a test device, the app, and the banner,
 * interstitial and rewarded units under one class.
 */
namespace AdsWholeDefine
{
	public class AdsDefine
	{
		public static readonly string  ANDROID_TEST_DEVICE  	  	  = "YOUR_TEST_DEVICE_ID";
		
		public static readonly string  ANDROID_APP_ID  				  = "YOUR_ADMOB_APP_ID";
		public static readonly string  ANDROID_BANNER_ID              = "YOUR_ADMOB_BANNER_ID";
		public static readonly string  ANDROID_INTERSTITIA_ID         = "YOUR_ADMOB_INTERSTITIAL_ID";
		public static readonly string  ANDROID_REWARDED_ID            = "YOUR_ADMOB_REWARDED_ID";

    }
}
