namespace WelraVia.JB.Map
{
    public enum StoryPopupClickType
    {
        Next,
        Skip
    }

    /// <summary>
    /// Locked is 0, so a popup type that is never set reads as Locked.
    /// </summary>
    public enum StoryPopupType
    {
        Locked,
        Intro,
        Win,
        Loss
    }
}
