namespace WelraVia.JB.Options
{
	/// <summary>
	/// Facebook is 0, the default, and Back is 6; inserting an option renumbers Back.
	/// </summary>
	public enum OptionsType
	{
		Facebook,
		Google,
		GameDialogues,
		MusicEffects,
		SoundEffects,
		ConectedDevices,
		Back
	}
}
