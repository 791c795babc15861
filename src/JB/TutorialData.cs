/*
 * Persistable tutorial progress. TutorialData holds four TutorialFlow records, each with a
 * completion flag, an id, a remaining-step count and step indices for several screens.
 */
namespace WelraVia.JB
{
    public class TutorialData : IPersistable
    {
        public TutorialData()
        {

        }
        /// <summary>
        /// All four start null because the constructor sets nothing. They are filled only by
        /// assignment or from loaded data.
        /// </summary>
        public TutorialFlow MainMenu_Map_GamePlay { get; set; }
        public TutorialFlow DeckAndHeal { get; set; }
        public TutorialFlow MainMenu_Shop { get; set; }
        public TutorialFlow SpellSelectionAndDeployMent { get; set; }
    }

    public class TutorialFlow
    {
        public TutorialFlow()
        {

        }
        public bool IsCompleted { get; set; }
        public int TutorialFlowId { get; set; } 
        public int NumberOfStepsRemaining { get; set; } 
        public int MainMenuTutorialStep { get; set; }
        public int MapTutorialStep { get; set; } 
        public int GameTutorialStep { get; set; } 
        public int DeckTutorialStep { get; set; } 
        public int ShopTutorialStep { get; set; } 
    }
}
