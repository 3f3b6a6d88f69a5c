/*
 * Two global static switches: debug mode, on by default, and a log window, off by default.
 */
using UnityEngine;

public class GFTDebug
{
	public static bool IsDebug = true;
	public static bool EnableGFTLogWindow = false;
}
