/*
 * Plain data and constant holders for the ad SDK. The error, ad and finished-result types are
 * Serializable field bags. TapsellShowOptions defaults to the unlocked rotation value, and Gravity
 * and BannerType only hold integer codes.
 */
using System;

namespace TapsellSDK{

	[Serializable]
	public class TapsellError {
		public string error;
		public string zoneId;
	}

	[Serializable]
	public class TapsellAd {
		public string adId;
		public string zoneId;
	}

	[Serializable]
	public class TapsellAdFinishedResult {
		public string adId;
		public string zoneId;
		public bool completed;
		public bool rewarded;
	}

	public class TapsellShowOptions {
		public bool backDisabled;
		public bool immersiveMode;
		public bool showDialog;
		/// <summary>
		/// Initialised from the static field, so a new options object starts at 3 unless a caller
		/// changes it.
		/// </summary>
		public int rotationMode = ROTATION_UNLOCKED;

		public static int ROTATION_LOCKED_PORTRAIT = 1;
		public static int ROTATION_LOCKED_LANDSCAPE = 2;
		public static int ROTATION_UNLOCKED = 3;
		public static int ROTATION_LOCKED_REVERSED_PORTRAIT = 4;
		public static int ROTATION_LOCKED_REVERSED_LANDSCAPE = 5;
	}

	public class Gravity {
		public static int TOP = 1;
		public static int BOTTOM = 2;
		public static int LEFT = 3;
		public static int RIGHT = 4;
		public static int CENTER = 5;
	}

	public class BannerType {
		public static int BANNER_320x50 = 1;
		public static int BANNER_320x100 = 2;
		public static int BANNER_250x250 = 3;
		public static int BANNER_300x250 = 4;
	}
}
