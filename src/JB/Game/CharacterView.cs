/*
 * Runs one battlefield unit: it keeps a per-unit health bar on a shared UI canvas in step with the
 * Character data, resolves outgoing attacks and incoming damage, and tracks temporary spell
 * influences. An attack spawns hit FX, may award skill points, picks a strong or weak counter
 * multiplier from the target's name, passes the influence-adjusted attack to the target's GetHurt,
 * then counts down this unit's own influences. GetHurt scales the damage by the target's
 * influences, may relay it through the multiplayer service, and hands it to TakeDamage, which
 * either lowers InGameHealth or calls Dead. Dead removes the unit from the shared InGameCharacters
 * lists, dispatches CharacterDiedSignal and hides the unit and its bar. Update refreshes the bar
 * only while isInitialized is set, and the bar exists only after CharacterViewInitialization.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Game
{
  public class CharacterView : strange.extensions.mediation.impl.View
  {
    #region global fields
    internal Character Character { get; set; }
    internal AttackType AttackType { get; set; }
    internal SpecialAttackType SpecialAttackType { get; set; }
    internal CharacterPositionType CharacterPositionType { get; set; }
    internal bool IsPlayerCharacter { get; set; }
    internal GameLane CurrentLane;
    internal bool SomeOneInRange { get; set; }
    /// <summary>
    /// Applied to the Animator each time GetInfluencedAttack runs, replacing the walk speed set at
    /// initialization.
    /// </summary>
    public float AttackAnimationSpeed = 1.0f;
    internal strange.extensions.signal.impl.Signal ClickedSignal { get; set; }
    public List<Influence> Influences { get; set; }
    public Quaternion DefaultRotation { get; set; }
    /// <summary>
    /// Two slots for the names of active spells; SpellEffect fills them and ReduceInfluence clears
    /// a slot when the influence with that name expires.
    /// </summary>
    public string ActiveSpellOne { get; set; }
    public string ActiveSpellTwo { get; set; }
    internal Transform CharacterInitialTransform;
    public float MeleeRange;
    /// <summary>
    /// Distance in world units in front of the unit at which Attack spawns its hit FX.
    /// </summary>
    public float FXDistanceFromNPC = 1.0f;
    public Animator Animator;
    public strange.extensions.signal.impl.Signal<int> HurtSignal { get; set; }
    internal string ActionLoopType;
    #endregion

    #region inspector fields
    public Transform ProjectileStartPosition;
    #endregion

    #region other fields
    internal CharacterView TargetCharacter;
    internal CharacterView RealTargetCharacter;
    internal Slider HealthBarOriginal;
    internal Slider CharacterHealthBar;
    internal RectTransform CharacterHealthBarRectTransform;
    internal RectTransform CanvasRectT;
    internal Vector2 ScreenPoint;
    internal Canvas Canvas;
    #endregion

    [Inject]
    public CharacterDiedSignal CharacterDiedSignal { get; set; }

    [Inject]
    public HurtCharacterSignal HurtCharacterSignal { get; set; }

    [Inject]
    public Welravia.Modules.RT.Service.IBaasRTMultiplayerService MultiplayerService { get; set; }

    public Vector3 MovementSpeed;
    public float WalkAnimationSpeed;
    public float SpawnDelayInSeconds = 2f;
    public GameObject HitFXPrefab;
    public GameObject PoofFXPrefab;
    /// <summary>
    /// The camera state saved by InitializeSpecialEffect and restored by ResetCameraEffect.
    /// </summary>
    private Camera inGameCamera;
    private float oldFieldOfView;
    private Quaternion oldCameraTransformRotation;

    internal bool hasAudioSource = false;
    internal bool deploySoundPlayed = false;
    /// <summary>
    /// Gates Update; Dead clears it so the hidden health bar is no longer written.
    /// </summary>
    internal bool isInitialized = false;

    public void LateInitialize()
    {
    }

    public void CharacterViewInitialization()
    {

      Animator.speed = WalkAnimationSpeed;
      ActiveSpellOne = null;
      ActiveSpellTwo = null;

      // InGameHealth must be set before HealthBarInit, because the cloned slider takes its
      // maxValue and value from it.
      Character.InGameHealth = Character.CurrentHealth;

      if (gameObject.GetComponent<AudioSource>() != null)
      {
        hasAudioSource = true;
      }
      // TakeDamage is wired to HurtSignal here, so dispatching an int on HurtSignal applies that
      // damage directly, skipping the influence and counter scaling in GetHurt.
      HurtSignal = new strange.extensions.signal.impl.Signal<int>();
      HurtSignal.AddListener(TakeDamage);

      HealthBarInit();

      // Canvas is only assigned inside HealthBarInit, so this line has to come after that call.
      canvasRectTransform = Canvas.GetComponent<RectTransform>();
      mainCamera = Camera.main;

      ScreenPoint = RectTransformUtility.WorldToScreenPoint(mainCamera, transform.position);
      CanvasRectT = canvasRectTransform;
      // Subtracting half the canvas size turns the screen point into an offset from the canvas
      // centre, then 75 lifts the bar above the unit; for example a 1920x1080 canvas and a unit at
      // screen point (960, 540) give (0, 75).
      CharacterHealthBarRectTransform.anchoredPosition = ScreenPoint - CanvasRectT.sizeDelta / 2f + new Vector2(0f, 75f);

    }

    public void HealthBarInit()
    {
      // Both objects are looked up by name in the scene, and the slider found here acts as a
      // template that each unit clones.
      Canvas = GameObject.Find("HealthBarCanvas").GetComponent<Canvas>();
      HealthBarOriginal = GameObject.Find("HealthSlider").GetComponent<Slider>();

      CharacterHealthBar = Instantiate(HealthBarOriginal);
      CharacterHealthBar.maxValue = Character.InGameHealth;
      CharacterHealthBar.minValue = 0;
      CharacterHealthBar.value = Character.InGameHealth;
      RectTransform OgHealthBar = HealthBarOriginal.GetComponent<RectTransform>();

      // Passing false keeps the clone's local values, which are then overwritten from the
      // template's rect below.
      CharacterHealthBar.transform.SetParent(Canvas.transform, false);
      ScreenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);

      this.CharacterHealthBarRectTransform = CharacterHealthBar.GetComponent<RectTransform>();
      CharacterHealthBarRectTransform.anchoredPosition = OgHealthBar.anchoredPosition;
      CharacterHealthBarRectTransform.pivot = OgHealthBar.pivot;
      CharacterHealthBarRectTransform.position = OgHealthBar.position;

      CharacterHealthBarRectTransform.localScale = OgHealthBar.localScale;
      CharacterHealthBarRectTransform.localPosition = OgHealthBar.localPosition;
    }

    public void Update()
    {
      if (!isInitialized) return;
      CharacterHealthBar.value = Character.InGameHealth;
    }

    #region ActionLoops

    public virtual void MultiplayerActionLoop()
    {

    }

    public virtual void StoryModeActionLoop()
    {

    }

    #endregion

    #region Playercontrol

    void OnMouseDown()
    {
    }

    #endregion


    #region Fight

    private RectTransform canvasRectTransform;
    private Camera mainCamera;

    public void Attack()
    {
      Vector3 startPosition = transform.position;
      Vector3 forwardVector = transform.forward;
      Quaternion seekerRotation = transform.rotation;
      Vector3 fxSpawnPosition = startPosition + forwardVector * FXDistanceFromNPC;
      fxSpawnPosition.y += 0.5f;
      Instantiate(HitFXPrefab, fxSpawnPosition, seekerRotation);

      CheckForSkillPoints();
      float counterMultiplicator = 1.0f;

      // The strong list is checked first, so a target named in both lists gets the strong
      // multiplier; the multiplier stays 1 when neither list has the name.
      if (Character.StrongAgainst.Count > 0 && Character.StrongAgainst.Contains(TargetCharacter.Character.Name))
      {
        counterMultiplicator = Const.StrongCounterMultiplicator;
        Debug.Log("strong attack");
      }
      else if (Character.WeakAgainst.Count > 0 && Character.WeakAgainst.Contains(TargetCharacter.Character.Name))
      {
        counterMultiplicator = Const.WeakCounterMultiplicator;
        Debug.Log("weak attack");

      }

      TargetCharacter.GetHurt(GetInfluencedAttack(), counterMultiplicator);

      // Influences are counted down only after the damage is computed, so an influence still
      // applies to the attack that uses up its last turn.
      ReduceInfluence();
    }

    public void CheckForSkillPoints()
    {
      try
      {
        // Skill points are only earned while Level plus SkillPoints stays at or below 100.
        if (Character.Level + Character.SkillPoints <= 100)
        {
          if (Character.Level < 4)
          {
            // Once LevelPoints is 5 or more, the divisor is the largest multiple of five not above
            // it, so the test passes only on multiples of five; for example 10 % 10 is 0 but 11 %
            // 10 is 1. Any exception in this block is swallowed by the empty catch.
            if (++Character.LevelPoints % (5 * (Character.LevelPoints / 5)) == 0)
            {
              Character.SkillPoints++;
            }
          }
          else
          {
            // From level 4 up, every 25 attacks give one skill point and the counter starts over.
            if (++Character.LevelPoints >= 25)
            {
              Character.SkillPoints++;
              Character.LevelPoints = 0;
            }
          }
        }
      }
      catch (Exception)
      {

      }

    }
    protected void SetAttackType()
    {

      // Only the first SpecialTypes entry decides, and any value other than Melee becomes Range.
      if (Character.SpecialTypes[0].AttackType == AttackType.Melee)
      {
        AttackType = AttackType.Melee;
      }
      else
      {
        AttackType = AttackType.Range;
      }
    }

    public void GetHurt(int damage, float counterMultiplicator)
    {
      // The product is truncated to int; for example 20 damage with one active 150% take-damage
      // influence gives 20 + 0.5 × 20 = 30, and with a 1.5 multiplier gives 45.
      int totalDamage = (int)(GetInfluencedTakeDamage(damage) * counterMultiplicator);

      if (MultiplayerService.IsMultiplayerMatch && MultiplayerService.IsReady)
      {
        // In a ready multiplayer match a hit on the local player's own unit is not applied here.
        // Hits on opponent units are broadcast by name and then applied locally as well.
        if (IsPlayerCharacter) return;

        HurtCharacterSignal.Dispatch(name, totalDamage);
      }

      TakeDamage(totalDamage);
    }

    public void TakeDamage(int totalDamage)
    {

      // A unit already marked Dead ignores further damage, so Dead runs at most once through this
      // path.
      if (CharacterPositionType != CharacterPositionType.Dead)
      {
        Debug.Log(Character.Name + " <- " + totalDamage + "dmg");

        // Damage that brings health to exactly zero also kills; for example 30 health and 30
        // damage goes to Dead rather than leaving 0 health.
        if (Character.InGameHealth - totalDamage > 0)
        {
          Character.InGameHealth -= totalDamage;
        }
        else
        {
          Dead();
        }
      }
    }

    public void Dead()
    {
      Character.InGameHealth = 0;
      if (IsPlayerCharacter)
      {

        InGameCharacters.PlayerCharacters.Remove(this);

      }
      else
      {
        InGameCharacters.OpponentCharacters.Remove(this);
      }
      InGameCharacters.AliveCharacters.Remove(this);
      // Stops any pending Invoke calls on this component, so scheduled actions do not fire on a
      // dead unit.
      CancelInvoke();
      // The position type is set before the signal is dispatched, so listeners already see the
      // unit as Dead.
      this.CharacterPositionType = CharacterPositionType.Dead;
      CharacterDiedSignal.Dispatch(this);
      gameObject.SetActive(false);
      CharacterHealthBar.gameObject.SetActive(false);
      Instantiate(PoofFXPrefab, transform.position + Vector3.up, Quaternion.identity);
      isInitialized = false;
      Debug.Log("--> " + Character.Name + " died.");
    }

    void PlayDead()
    {
      this.gameObject.SetActive(false);

      this.CharacterPositionType = CharacterPositionType.Dead;
      this.transform.position = new Vector3(0f, -10f, 0f);
      CharacterDiedSignal.Dispatch(this);
    }
    #endregion

    #region Influence
    /// <summary>
    /// returns the total amount of Health in addition to all influeces
    /// </summary>
    /// <returns>health</returns>
    public int GetInfluencedHealth()
    {
      float health = Character.Health;

      foreach (Influence influence in Influences)
      {
        // Each active influence adds its percentage above or below 100 of CurrentHealth on top of
        // the base Health; for example 120% with CurrentHealth 50 adds 10.
        if (influence.InfluenceTurns > 0)
          health += (influence.InfluencedHealthPercentage / 100f - 1) * Character.CurrentHealth;
      }

      return (int)health;
    }

    public int GetInfluencedAttack()
    {
      float attack = Character.Attack;
      // Calling this also switches the Animator to the attack animation speed.
      Animator.speed = AttackAnimationSpeed;
      // The loop runs over a copy of the list, so the original Influences list can change while it
      // runs.
      List<Influence> _influences = new List<Influence>(Influences);
      foreach (Influence influence in _influences)
      {
        if (influence.InfluenceTurns > 0)
          attack += (influence.InfluencedAttackPercentage / 100f - 1) * Character.Attack;
      }

      return (int)attack;
    }

    public int GetInfluencedTakeDamage(int damage)
    {
      float totalDamage = damage;
      foreach (Influence influence in Influences)
      {
        if (influence.InfluenceTurns > 0)
          totalDamage += (influence.InfluencedTakeDamagePercentage / 100f - 1) * damage;

        // The loop stops as soon as the running total drops below zero, and later influences are
        // not applied.
        if (totalDamage < 0)
          return (int)totalDamage;
      }
      return (int)totalDamage;
    }

    public void ReduceInfluence()
    {
      // The loop runs over a copy because expired influences are removed from Influences inside
      // it.
      List<Influence> _influences = new List<Influence>(Influences);
      foreach (Influence influence in _influences)
      {
        // Every influence loses a turn on each attack, including ones already at zero or below,
        // which are removed on the same pass.
        influence.InfluenceTurns -= 1;
        if (influence.InfluenceTurns <= 0)
        {
          if (influence.InfluenceName == ActiveSpellOne)
          {
            ActiveSpellOne = null;
          }
          else if (influence.InfluenceName == ActiveSpellTwo)
          {
            ActiveSpellTwo = null;
          }

          // Any expiring influence resets the special attack to BasicAttack.
          SpecialAttackType = SpecialAttackType.BasicAttack;
          Influences.Remove(influence);
        }
      }

    }

    public bool CanCharacterAttack()
    {
      foreach (Influence influence in Influences)
      {
        // A single influence that forbids attacking blocks the attack, whatever its remaining
        // turns.
        if (!influence.CanInfluencedCharacterAttack)
          return false;
      }

      return true;
    }
    #endregion


    internal void InitializeSpecialEffect()
    {
      // Must run before ResetCameraEffect; otherwise the restore uses a field of view of 0 and a
      // default rotation.
      inGameCamera = Camera.main;
      if (Camera.main != null)
      {
        oldFieldOfView = inGameCamera.fieldOfView;
        oldCameraTransformRotation = inGameCamera.transform.rotation;
      }
    }
    internal void SpecialCameraEffect(CharacterView target)
    {
    }

    internal void ResetCameraEffect()
    {

      Camera inGameCamera = Camera.main;
      // A mask of -1 makes the camera render every layer again.
      inGameCamera.cullingMask = -1;
      inGameCamera.fieldOfView = oldFieldOfView;
      inGameCamera.transform.rotation = oldCameraTransformRotation;

      // Puts game time back to normal speed.
      Time.timeScale = 1f;

    }

    #region GlobalEffect
    public void SpellEffect(Spell spell)
    {
      // The spell name goes into the first free slot; when both slots are taken the name is not
      // recorded, but the influence below is still added.
      if (ActiveSpellOne == null)
      {

        ActiveSpellOne = spell.Name;
      }
      else if (ActiveSpellTwo == null)
      {

        ActiveSpellTwo = spell.Name;
      }

      Influences.Add(GetSpellInfluence(spell));

      if (spell.InfluencedAttackPercentage > 100)
      {
        if (Character.RaceType != RaceType.Rare)
        {
          
          if (Character.RaceType == RaceType.Legendary)
          {
          }

        }
      }
    }

    public Influence GetSpellInfluence(Spell spell)
    {
      // Each call builds a new Influence from the spell's values, so turns counted down on one
      // unit leave the Spell and other units unchanged.
      Influence influence = new Influence
      {
        InfluenceName = spell.Name,
        InfluencedAttackPercentage = spell.InfluencedAttackPercentage,
        InfluencedTakeDamagePercentage = spell.InfluencedTakeDamagePercentage,
        InfluencedHealthPercentage = spell.InfluencedHealthPercentage,
        CanInfluencedCharacterAttack = spell.CanInfluencedCharacterAttack,
        InfluenceTurns = spell.InfluenceTurns
      };

      return influence;

    }
    #endregion


  }
}
