/*
 * Closes the popup by deactivating its own GameObject when Okay is clicked.
 */
using UnityEngine;

public class TutorialUnlockCardPopup : MonoBehaviour
{
	public void OnOkayClick()
	{
		this.gameObject.SetActive (false);
	}
}
