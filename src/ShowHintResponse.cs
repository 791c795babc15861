/// <summary>
/// Holds hint data. HintNotification wraps an array of hints; its empty default is replaced by
/// whatever the constructor receives. In the shown code, ShowHintPopupMediator reads Message,
/// ButtonName and SceneToLoad from a ShowHintResponse.
/// </summary>
public class HintNotification{
	public ShowHintResponse[] Hints = new ShowHintResponse[0];

	public HintNotification(ShowHintResponse[] hints){
		this.Hints = hints;
	}
}

public class ShowHintResponse{
	public string TitleName;
	public string Message;
	public string NextHintToShow;
	public string SceneToLoad;
	public bool CancelView;
	public string ButtonName;
	public bool IsRedirect;
	
	public enum HintOptionType {
		TITLE,
		MESSAGE,
		REDIRECT,
		OK,
		YES,
		CANCEL,
		BUTTON_NAME,
		VIEW_NAME,
		NEXT_HINT_TOSHOW
	}
	
	/// <summary>
	/// Copies each argument into its field of the same meaning; the arguments are not checked.
	/// </summary>
	public ShowHintResponse(string titleName, string message, string nextHintToShow,bool isRedirect, string sceneToLoad,string buttonName,bool cancelView){
		this.TitleName = titleName;
		this.Message = message;
		this.NextHintToShow = nextHintToShow;
		this.IsRedirect = isRedirect;
		this.SceneToLoad = sceneToLoad;
		this.ButtonName = buttonName;
		this.CancelView = cancelView;
	}
}
