/*
 * Records whether the player has come back on the next day, and asks listeners to save whenever
 * the app quits, pauses or this object is destroyed. Initialize compares the date stored under
 * SavedDate in PlayerPrefs with the current time. When exactly one whole day has passed, it tags a
 * ConsecutiveDays event with the device identifier as PlayerId and stores the new date. When more
 * than one day has passed, it only stores the new date. All three lifecycle handlers dispatch
 * PersistSignal, which Initialize creates, so Initialize must run before any of them.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Main
{
	public class MainView : View
	{
        internal Signal PersistSignal { get; private set; }

		internal void Initialize()
		{
            semusi.appICE.startContext();
            PersistSignal = new Signal();
            String SavedDate = PlayerPrefs.GetString("SavedDate", System.DateTime.Now.ToString());
            {
                DateTime lastSavedDate = Convert.ToDateTime(SavedDate);
                DateTime CurrentDate = DateTime.Now;
                TimeSpan ts = (CurrentDate - lastSavedDate);
                // ts.Days counts whole 24-hour spans. A date saved at 23:00 and checked at 08:00
                // the next morning gives 0, so nothing is tagged or saved. A date saved at 10:00
                // and checked at 11:00 the next day gives 1.
                int differenceCount = ts.Days;
                if (differenceCount == 1)
                {
                    Debug.Log("consecutive days");
                    Dictionary<string, string> appIceData = new Dictionary<string, string>();
                    appIceData["PlayerId"] = SystemInfo.deviceUniqueIdentifier;
                    semusi.appICE.tagEvent("ConsecutiveDays", appIceData);
                    PlayerPrefs.SetString("SavedDate", DateTime.Now.ToString());
                }
                else if (differenceCount > 1)
                {
                    PlayerPrefs.SetString("SavedDate", DateTime.Now.ToString());
                }
            }
		}        
        private void OnApplicationQuit()
        {
            Debug.Log(" On Application Quit");
            PersistSignal.Dispatch();
        }
        private void OnApplicationPause(bool pause)
        {
            Debug.Log(" On Application Pause");

            PersistSignal.Dispatch();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Debug.Log(" On Destroy");

            PersistSignal.Dispatch();
        }
    }
}
