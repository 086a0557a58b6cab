/*
 * Maps Application.platform to integer codes through two static methods, each of which also stores
 * its result in a static field. fcGetPlatform returns a detailed code from 1 to 13, grouped as
 * Windows, Mac, web and mobile, with 13 for anything not listed. fcPlatformType reduces the
 * platform to 0 for desktop and web players or 1 for mobile, and sceneControll's Awake broadcasts
 * this value to pick the controls.
 */
using UnityEngine;

public static class selectPlatform
{
	/// <summary>
	/// Holds the last result of fcGetPlatform and stays 0 until that method first runs.
	/// </summary>
	public static int platform;
	/// <summary>
	/// Holds the last result of fcPlatformType, separate from sceneControll.platformType.
	/// </summary>
	public static int platformType;
	
 	public static int fcGetPlatform()
	{  
		// WINDOWS
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{platform=1;}
		else if ((Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.WSAPlayerX64) || (Application.platform == RuntimePlatform.WSAPlayerX86))
		{platform=2;}
	    else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
	    {platform=3;}
		// MAC
		else if (Application.platform == RuntimePlatform.OSXEditor)
		{platform = 4;}
		else if (Application.platform == RuntimePlatform.OSXPlayer)
		{platform = 5;}
		else if (Application.platform == RuntimePlatform.OSXWebPlayer)
		{platform = 6;}
		else if (Application.platform == RuntimePlatform.OSXDashboardPlayer)
		{platform = 7;}
		// WEB
		else if (Application.platform == RuntimePlatform.NaCl)
		{platform = 8;}
		else if (Application.platform == RuntimePlatform.FlashPlayer)
		{platform = 9;}
	    // MOBILE
	    else if (Application.platform == RuntimePlatform.Android)
	    {platform=10;}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{platform=11;}
	    else if (Application.platform == RuntimePlatform.WP8Player)
	    {platform=12;}
	    // OTHER
	    else
	    {platform=13;}
	    // For example, an Android build returns 10, while WSAPlayerARM is not listed and falls
	    // through to 13.
	    return platform;
    }
    //PLATFORM TYPE -- PC V MOBILE
 	public static int fcPlatformType()
	{  
		// PC
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{platformType = 0;}
	   	else if (Application.platform == RuntimePlatform.WindowsPlayer)
	   	{platformType = 0;}
	    else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
	    {platformType=0;}
		else if (Application.platform == RuntimePlatform.OSXEditor)
		{platformType = 0;}
		else if (Application.platform == RuntimePlatform.OSXPlayer)
		{platformType = 0;}
		else if (Application.platform == RuntimePlatform.OSXWebPlayer)
		{platformType = 0;}
	    else if (Application.platform == RuntimePlatform.OSXDashboardPlayer)
	    {platformType = 0;}
	    // MOBILE
	    else if (Application.platform == RuntimePlatform.IPhonePlayer)
	    {platformType=1;}
	    else if (Application.platform == RuntimePlatform.Android)
	    {platformType=1;}
		else if (Application.platform == RuntimePlatform.WP8Player)
		{platformType = 1;}
	    // OTHER
	    else if (Application.platform == RuntimePlatform.NaCl)
	    {platformType=0;}
	    else if (Application.platform == RuntimePlatform.FlashPlayer)
	    {platformType=0;}
		else if (Application.platform == RuntimePlatform.WSAPlayerX86)
		{platformType = 0;}
		else if (Application.platform == RuntimePlatform.WSAPlayerX64)
		{platformType = 0;}
		else if (Application.platform == RuntimePlatform.WSAPlayerARM)
		{platformType = 1;}
		else
		{platformType = 1;}
	    // WSAPlayerARM and any unlisted platform both give 1, so an unknown device is treated as
	    // mobile, while the x86 and x64 Store players give 0.
	    return platformType;
    } 
}
