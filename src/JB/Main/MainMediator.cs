/*
 * Links MainView to the rest of the app. On registration it initializes the view, tags a
 * session-start event with appICE, and seeds the day and week date prefs when all four win
 * counters read zero. It forwards the view's persist signal to PersistDataSignal and removes that
 * listener on removal. On application quit it stores a save date and tags a session-end event
 * built from the recorded start time.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using WelraVia.JB.LevelUp;
using WelraVia.JB.Persistence;
using semusi;
using strange.extensions.injector.api;
using System;
using System.Collections.Generic;

namespace WelraVia.JB.Main
{
    [Mediates(typeof(MainView))]
    public class MainMediator : Mediator
    {
        [Inject]
        public MainView MainView { get; set; }

        [Inject]
        public PersistDataSignal PersistDataSignal { get; set; }
        DateTime startTime;

        public MainMediator()
        {
        }

        public override void OnRegister()
        {
            MainView.Initialize();
            StartAppIceSession();

            MainView.PersistSignal.AddListener(PersistData);
        }

        public override void OnRemove()
        {
            MainView.PersistSignal.RemoveListener(PersistData);

        }

        private void PersistData()
        {
            PersistDataSignal.Dispatch();
        }
        private void StartAppIceSession()
        {
            startTime = DateTime.Now;
            Dictionary<string, string> AppIceData = new Dictionary<string, string>();
            AppIceData["SessionStart"] = startTime.ToString();
            AppIceData["PlayerId"] = SystemInfo.deviceUniqueIdentifier;
            appICE.tagEvent("sessionStartTime", AppIceData);

            // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install with none of
            // these counters stored passes this check.
            if (PlayerPrefs.GetInt("DayWinsCount") == 0 && PlayerPrefs.GetInt("PreviousDayWinCount") == 0 && PlayerPrefs.GetInt("WeeklyWinCount") == 0 && PlayerPrefs.GetInt("PreviousWeeklyWinCount") == 0)
            {
                try
                {
                    PlayerPrefs.SetString("DayLastDate", Convert.ToString(DateTime.Now));
                    PlayerPrefs.SetString("WeekLastDate", Convert.ToString(DateTime.Now));

                }
                catch (Exception)
                {
                    Debug.Log("LastDateTime and LastWeekTime not assigned");
                }
            }

        }

        private void OnApplicationQuit()
        {
            PlayerPrefs.SetString("SavedDate", DateTime.Now.ToString());
            Dictionary<string, string> AppIceData = new Dictionary<string, string>();
            // The end time is the start time plus seconds since the application started. For
            // example, a start of 10:00:00 with realtimeSinceStartup of 90 gives 10:01:30. The
            // startTime field itself is overwritten with that value.
            startTime = startTime.AddSeconds(Time.realtimeSinceStartup);
            AppIceData["SessionEnd"] = startTime.ToString();
            AppIceData["PlayerId"] = SystemInfo.deviceUniqueIdentifier;
            Debug.Log(startTime.ToString());
            appICE.tagEvent("sessionEndTime", AppIceData);
        }
    }
}
