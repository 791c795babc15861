/*
 * Shows in-game push notifications in a popup and grants any reward they carry when the player
 * dismisses it. The receiving handler is static, so it looks up a live mediator in the scene and
 * hands it the notification. ShowPopup fills the view and keeps the notification in a field. The
 * close button and the continue button both add the reward, hide the popup and dispatch
 * PersistDataSignal to save. Both read the stored notification, so they depend on ShowPopup having
 * run first.
 */
using System;
using System.Linq;
using Welravia.Modules.PushNotifications;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace WelraVia.JB.MainMenu
{
[Mediates(typeof(InGameNotificationPopupView))]
public class InGameNotificationPopupMediator : Mediator
{
    [Inject] 
    public InGameNotificationPopupView InGameNotificationPopupView { get; set; }
    
    [Inject]
    public IPlayer Player { get; set; }

    [Inject]
    public PushNotificationReceivedInGameSignal PushNotificationReceivedInGameSignal { get; set; }

    [Inject]
    public UpdateHUDSignal UpdateHUDSignal { get; set; }

    [Inject]
    public WelraVia.JB.Main.PersistDataSignal PersistDataSignal { get; set; }
    [Inject]
    public AddToPlayerConsumablesSignal AddToPlayerConsumablesSignal { get; set; }

    private InGamePushNotification _inGamePushNotification;

    public override void OnRegister()
    {
        InGameNotificationPopupView.Initialize();
        InGameNotificationPopupView.CloseClickedSignal.AddListener(OnCloseClick);
        InGameNotificationPopupView.ContinueClickedSignal.AddListener(GameNotificationOkOrClaimClicked);
        
        PushNotificationReceivedInGameSignal.AddListener(OnReceivingInGamePushNotification);
    }

    void GameNotificationOkOrClaimClicked()
    {
        Debug.Log("GameNotificationOkOrClaimClicked");
        AddRewardToPlayerConsumables();
        InGameNotificationPopupView.Hide();
        PersistDataSignal.Dispatch();
    }
    public override void OnRemove()
    {
        InGameNotificationPopupView.ContinueClickedSignal.RemoveListener(GameNotificationOkOrClaimClicked);
    }

    /// <summary>
    /// When no mediator exists in the scene, the notification is dropped and nothing is shown.
    /// </summary>
    private static void OnReceivingInGamePushNotification(InGamePushNotification n)
    {
        var mediator = FindObjectOfType<InGameNotificationPopupMediator>();
        if (mediator != null)
        {
            mediator.ShowPopup(n);
        }
    }

    private void ShowPopup(InGamePushNotification n)
    {
        Debug.Log("showing popup");
        Debug.Log(n);
        Debug.Log(n.Title);
        Debug.Log(n.Subtitle);
        Debug.Log(n.TickerText);
        Debug.Log(n.MessageData);
        Debug.Log(n.MessageData["notificationType"]);
        Debug.Log(n.MessageData["type"]);
        Debug.Log(n.MessageData["value"]);

        InGameNotificationPopupView.NotificationText.text = n.Title;
        // Only "reward" shows BalooText. A "TournamentReward" notification still grants its
        // consumable in AddRewardToPlayerConsumables but keeps this text hidden.
        if(n.MessageData["notificationType"]=="reward")
        {
            Debug.Log("Showing Baloo's Reward");
            InGameNotificationPopupView.BalooText.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("Not Showing Baloo's Reward");
            InGameNotificationPopupView.BalooText.gameObject.SetActive(false);
        }
        InGameNotificationPopupView.NotificationButtonText.text = "OK";
        
        _inGamePushNotification = n;

        InGameNotificationPopupView.Show();
    }

    private void OnCloseClick()
    {
        Debug.Log("closing popup");
        AddRewardToPlayerConsumables();
        InGameNotificationPopupView.Hide();
        PersistDataSignal.Dispatch();
    }
    private void AddRewardToPlayerConsumables()
    {
        // Rewards come only from "reward" and "TournamentReward" notifications; any other
        // notificationType leaves consumables untouched.
        if(_inGamePushNotification.MessageData["notificationType"]=="reward" || _inGamePushNotification.MessageData["notificationType"]== "TournamentReward")
        {
            string consumableType = _inGamePushNotification.MessageData["type"];
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text.
            int consumableValue = Convert.ToInt32(_inGamePushNotification.MessageData["value"]);

            Debug.Log($"{consumableType} = {consumableValue}");
            // "honeypot" in any casing is set to "HoneyPot" directly rather than looked up among
            // the player's keys.
            if (consumableType.Equals("honeypot",StringComparison.OrdinalIgnoreCase))
            {
                consumableType = "HoneyPot";
            }
            else
            {
                // Adopts the casing of an existing consumable key. For example, "gem" becomes
                // "Gem" if Player.Consumables has that key. When no key matches, the sent text is
                // kept unchanged.
                consumableType = Player.Consumables.Keys.FirstOrDefault(key => key.Equals(consumableType, StringComparison.OrdinalIgnoreCase)) ?? consumableType;
            }
            AddToPlayerConsumablesSignal.Dispatch(consumableType, consumableValue);
            // Only coin and gem rewards refresh the HUD, and only after the consumable has been
            // added.
            if (consumableType.Equals("Coin", StringComparison.OrdinalIgnoreCase))
            {
                UpdateHUDSignal.Dispatch();
            }
            if (consumableType.Equals("Gem", StringComparison.OrdinalIgnoreCase))
            {
                UpdateHUDSignal.Dispatch();
            }

        }
        
    }
}
}
