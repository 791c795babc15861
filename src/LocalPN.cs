/*
 * Forwards a local notification request to the EtceteraAndroid call, casting the time to long,
 * which drops any fraction.
 */
using UnityEngine;

public static class LocalPN {
	public static void scheduleNotification(double time, string title, string subTitle, string tickerText, string smallIco, string largeIco, string extraData, int requestCode = -1)
	{
		EtceteraAndroid.scheduleNotification ((long) time, title, subTitle, tickerText, smallIco, largeIco, extraData, requestCode);
	}
}
