/*
 * Declares enums for banner size, screen placement and banner type, each with explicit integer
 * values from zero.
 */
using UnityEngine;


public enum AmazonBannerSize
{
	Auto			= 0,
	Size300x50		= 1,
	Size320x50		= 2,
	Size300x250 	= 3,
	Size600x90	 	= 4,
	Size728x90	 	= 5,
	Size1024x50 	= 6
}

public enum AmazonBannerPlacement
{
	TopCenter		= 0,
	BottomCenter	= 1
}

public enum AmazonBannerType
{
	ImageBanner		= 0,
	MRAID1			= 1,
	MRAID2			= 2,
	Interstitial	= 3
}
