/*
 * Pages through a list of image and text pairs in the story popup and blocks map input while it is
 * shown. Pages advance on Next; at the end, or on Skip, the popup hides. An intro then opens the
 * spell popup, while a win may load the next episode. CurrentIndex is shared by ShowStoryPopup,
 * SetNextStory and Reset, and Reset returns the popup to its first-page state after each hide.
 */
using System.Collections.Generic;
using WelraVia.Atlas;
using WelraVia.JB.Episodes;
using UnityEngine;

namespace WelraVia.JB.Map
{
    [Mediates(typeof(StoryPopupView))]
    public class StoryPopupMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public StoryPopupView StoryPopupView { get; set; }

        [Inject]
        public ShowStoryPopupSignal ShowStoryPopupSignal { get; set; }

        [Inject]
        public LoadActiveGameSignal LoadActiveGameSignal { get; set; }

        [Inject]
        public LoadNextEpisodeSignal LoadNextEpisodeSignal { get; set; }

        [Inject]
        public ShowMapInputBlockerPopupSignal ShowMapInputBlockerPopupSignal { get; set; }

        [Inject]
        public HideMapInputBlockerPopupSignal HideMapInputBlockerPopupSignal { get; set; }

        [Inject]
        public MapInputBlockerPopupClickedSignal MapInputBlockerPopupClickedSignal { get; set; }

        [Inject]
        public IContentService ContentService { get; set; }

        [Inject]
        public ICommonConfig CommonConfig { get; set; }

        [Inject]
        public IEpisode Episode { get; set; }

        [Inject]
        public IConfiguration Configuration { get; set; }

        /// <summary>
        /// Index of the next pair to show; SetNextStory moves it forward and Reset sets it back to
        /// 0.
        /// </summary>
        int CurrentIndex { get; set; }
        List<ImageTextPair> ImageTextPairList { get; set; }
        StoryPopupType StoryPopupType { get; set; }
        bool IsStoryPopupShowing { get; set; }

		[Inject]
		public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal {get;set;}

        public override void OnRegister()
        {
            StoryPopupView.Initialize();
           
            StoryPopupView.ClickSignal.AddListener(OnClick);
            ShowStoryPopupSignal.AddListener(ShowStoryPopup);

            MapInputBlockerPopupClickedSignal.AddListener(OnMapInputBlockerPopupClick);
        }
        
        public override void OnRemove()
        {
            StoryPopupView.ClickSignal.RemoveListener(OnClick);
            ShowStoryPopupSignal.RemoveListener(ShowStoryPopup);

            MapInputBlockerPopupClickedSignal.RemoveListener(OnMapInputBlockerPopupClick);
        }

        void OnClick(StoryPopupClickType type)
        {
            switch (type)
            {
                case StoryPopupClickType.Next:
                    Next();
                    break;

                case StoryPopupClickType.Skip:
                    Skip();
                    break;
            }
        }

        /// <summary>
        /// When SetNextStory has no page left, Next behaves like Skip and closes the popup.
        /// </summary>
        void Next()
        {
			Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
            if (!SetNextStory())
            {
                Skip();
            }
        }

        /// <summary>
        /// Hides and resets the popup before the switch, so the popup's type is the only state the
        /// switch uses.
        /// </summary>
        void Skip()
        {
            HideStoryPopup();
			Object.Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
            switch (StoryPopupType)
            {
                case StoryPopupType.Intro:
                   // An intro ends by opening the spell popup.
                   StoryPopupView.SpellPopup.SetActive(true);
					
                    break;
                case StoryPopupType.Win:
                    // Loads the next episode only for story episodes whose next episode is not
                    // yet completed, so a replayed win does not advance again.
                    if (!Configuration.CompletedEpisodeList.Contains(Episode.Next) && Episode.EpisodeType == EpisodeType.Story)
                    {
                        LoadNextEpisodeSignal.Dispatch();
                    } 
                    break;
            }
        }


        /// <summary>
        /// A single-page list hides the skip button at once. SetNextStory then shows the first page
        /// before the popup becomes visible.
        /// </summary>
        void ShowStoryPopup(List<ImageTextPair> imageTextPairList, StoryPopupType storyPopupType)
        {
            ImageTextPairList = imageTextPairList;
			if (ImageTextPairList.Count == 1) {
				StoryPopupView.SkipButton.gameObject.SetActive (false);
			}
            
            StoryPopupType = storyPopupType;
            SetNextStory();
            ShowMapInputBlockerPopupSignal.Dispatch();
           
            IsStoryPopupShowing = true; 
            StoryPopupView.Show();
        }

        /// <summary>
        /// Example with 3 pairs: index 0 shows page 1 and moves to 1; index 1 shows page 2 and
        /// moves to 2. At index 2, which equals Count minus 1, the button reads Play for an intro
        /// or Okay otherwise, the skip button hides, and page 3 shows. The next call finds index 3
        /// and returns false.
        /// </summary>
        bool SetNextStory()
        {
            if (CurrentIndex == ImageTextPairList.Count - 1)
            {
                StoryPopupView.NextButtonText.text = StoryPopupType == StoryPopupType.Intro ? "Play" : "Okay";
                StoryPopupView.SkipButton.gameObject.SetActive(false);
            }
            
            if (CurrentIndex < ImageTextPairList.Count)
            {
                StoryPopupView.Text.text = ImageTextPairList[CurrentIndex].Text;
                StoryPopupView.Image.sprite = AtlasManager.GetInstance().GetSprite("Tutorial", ImageTextPairList[CurrentIndex++].Image);

                return true;
            }

            return false;
        }

        void HideStoryPopup()
        {
            // Clears the outro flag on every hide, however the popup was closed.
            CommonConfig.ShouldShowOutroStory = false;
            IsStoryPopupShowing = false;
            StoryPopupView.Hide();
            HideMapInputBlockerPopupSignal.Dispatch();
            Reset();
        }

        void Reset()
        {
            CurrentIndex = 0;
            StoryPopupView.NextButtonText.text = "Next";
            StoryPopupView.SkipButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// A click on the input blocker closes only non-win popups that are showing. It skips the
        /// switch in Skip, so an intro closed this way does not open the spell popup.
        /// </summary>
        void OnMapInputBlockerPopupClick()
        {
            if (StoryPopupType != StoryPopupType.Win && IsStoryPopupShowing)
            {
                HideStoryPopup();
            }
        }

    }
}
