/*
 * Loads TutorialData from JSONUtility and delivers it through TutorialDataLoadedSignal. If
 * deserializing throws, it retries from the Resources asset; a second failure propagates and
 * nothing is dispatched.
 */
using Newtonsoft.Json;
using UnityEngine;
using strange.extensions.signal.impl;

namespace WelraVia.JB
{
    public class TutorialService
    {
        public TutorialService()
        {
            TutorialDataLoadedSignal = new Signal<TutorialData>();
        }

        /// <summary>
        /// The setter is public, so replacing the signal after construction would leave listeners
        /// on the old instance without the dispatch.
        /// </summary>
        public Signal<TutorialData> TutorialDataLoadedSignal { get; set; }

        public void LoadTutorialData()
        {
            string json = JSONUtility.GetJSON("TutorialData");
            TutorialData tutorialData;
            try
            {
                tutorialData = JsonConvert.DeserializeObject<TutorialData>(json);
            }
            catch (System.Exception e)
            {
                json = Resources.Load<TextAsset>("TutorialData").text;
                tutorialData = JsonConvert.DeserializeObject<TutorialData>(json);
            }
            TutorialDataLoadedSignal.Dispatch(tutorialData);
        }
    }
}
