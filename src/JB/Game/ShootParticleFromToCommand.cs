/*
 * Fires a projectile from a shooting unit to a target and schedules the hit for its arrival. The
 * projectile prefab is loaded by the name of the shooter's ProjectileType and spawned at its
 * ProjectileStartPosition. It is tweened to half a unit above the target over the time from
 * CalculateTrajectoryTime, and HitCharacterAfter waits that same time before applying damage.
 */
using strange.extensions.command.impl;
using UnityEngine;
using WelraVia.JB.Game;


namespace WelraVia.JB.Game{
	public class ShootParticleFromToCommand : Command{

		[Inject]
		public CharacterView ShootingUnit{get;set;}

		[Inject]
		public GameObject TargetUnit{get;set;}

		[Inject]
		public IRoutineRunner RoutineRunner { get; set; }


		private string ProjectileName;

		private GameObject Projectile;

		public override void Execute(){
			CharacterView TargetCharacter = TargetUnit.GetComponent<CharacterView>();
			float projectileTime = GameUtility.CalculateTrajectoryTime(ShootingUnit,TargetCharacter);
			ProjectileName = ShootingUnit.Character.ProjectileType.ToString();
			Projectile = (GameObject)GameObject.Instantiate(Resources.Load(ProjectileName),ShootingUnit.ProjectileStartPosition.position,ShootingUnit.transform.rotation);
			Projectile.transform.positionTo(projectileTime,TargetUnit.transform.position + new Vector3(0,0.5f,0),false);
			this.RoutineRunner.StartRoutine(GameUtility.HitCharacterAfter(ShootingUnit,TargetCharacter,projectileTime));
		}


	}
}
