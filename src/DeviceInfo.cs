/*
 * Sorts the screen by pixel size into GEN, which holds 0 until GetDeviceGen runs.
 */
using UnityEngine;

public static class DeviceInfo {
	
	public const int FACEBOOK = 0;
	public const int GEN_3G = 1;
	public const int GEN_4G = 2;
	public const int GEN_IPAD = 3;
	public const int GEN_UNKNOW = 4;
	
	public static int GEN;
	
	public static void GetDeviceGen() {
        GEN = GetDeviceGeneration();
    }    
	
    static int GetDeviceGeneration() {
		int iRtn = GEN_3G;
		
        if (Screen.width < 480 || Screen.height < 480)
            iRtn = GEN_3G;
        else if (Screen.width >= 480 || Screen.height >= 480) {            
			// Reached only when both sides are at least 480; for example 1024x768 gives GEN_4G and
			// 2048x1536 gives GEN_IPAD.
			if (Screen.width <= 960 || Screen.height <= 960)
				iRtn = GEN_4G;
			else
				iRtn = GEN_IPAD;
        }
		
		return iRtn;
    }
}
