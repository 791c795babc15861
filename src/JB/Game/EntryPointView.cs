/*
 * A deploy card showing one character, its mana cost and matchups. Each frame it enables its
 * deploy button only while the mana bar covers the cost. It raises ClickedSignal for its mediator
 * when that button is pressed, and shows its details panel while held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace WelraVia.JB.Game
{
  public class EntryPointView : strange.extensions.mediation.impl.View
  {
    public Image CharacterImage;
    public Text CharacterName;
    public Text RequiredMana;
    public Button DeployCharacterButton;
    public GameObject Details;
    public Text WeakAgainst;
    public Text StrongAgainst;
    public Slider ManaBar;
    /// <summary>
    /// Backing field of the Character property below.
    /// </summary>
    public CharacterView _character;

    public Transform SpawnPosition;

    public CharacterView Character
    {
      get { return _character; }
      set { _character = value; }
    }
    internal strange.extensions.signal.impl.Signal ClickedSignal { get; set; }
    internal bool IsEmpty { get; set; }

    internal void Initialize()
    {
      ClickedSignal = new strange.extensions.signal.impl.Signal();
      IsEmpty = true;
    }

    public void Update()
    {
      // Until a character and a mana bar are assigned, the button state is left as it is.
      if (this.Character != null && Character.Character != null && ManaBar != null)
      {

        // For example a cost of 4 with the bar at 3.5 keeps the button disabled, while the bar
        // reaching 4 enables it.
        if (Character.Character.RequiredMana() <= ManaBar.value)
        {
          DeployCharacterButton.interactable = true;

        }
        else
        {
          DeployCharacterButton.interactable = false;
        }

      }
    }
    public Quaternion SetRotation()
    {
      // Only the yaw is set, to 90 degrees for a player unit and 270 for an opponent; x and z are
      // cleared so the unit stands upright.
      Vector3 rotationV3 = transform.rotation.eulerAngles;
      rotationV3.x = 0;
      rotationV3.y = Character.IsPlayerCharacter ? 90 : 270;
      rotationV3.z = 0;

      return Quaternion.Euler(rotationV3);
    }

    public void OnDeployButtonClick()
    {
      ClickedSignal.Dispatch();
    }

    /// <summary>
    /// The details panel is visible only between press and release.
    /// </summary>
    public void OnPress()
    {
      Details.SetActive(true);
    }

    public void OnRelease()
    {
      Details.SetActive(false);
    }
  }
}
