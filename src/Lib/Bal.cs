/*
 * Game tuning numbers kept as compile-time constants, grouped for input, joints, enemies, bosses,
 * difficulty, items, events and the player's economy. Nothing here runs or holds state; being
 * const, each value is copied into its callers when they compile. Difficulty is three parallel
 * sets of per-enemy factors: every hard factor is 1, and each easy factor is no larger than its
 * normal one. The hard-mode enemy times never decrease down the list, rising from 120 to 360.
 */
using UnityEngine;

using Lib;

//	Define the Balance Infomation in Game
namespace Lib {
	public class Bal {
		public const		float		_joystickMaxDistance		= 70f;
		public const		float		_joystickSensitivity		= 0.15f;
		public const		float		_joystickRecoilSpeed		= 0.5f;

		public const		float		_touchSpeed					= 10.5f;
		public const		float		_touchMaxSpeedDistance		= 5f;

		public const		float		_InfoTouchTime				= 0.5f;

		/// <summary>
		/// _headTailDistance and _jointTailDistance are ints, while every other distance constant
		/// in the class is a float. Arithmetic that mixes them with floats is promoted to float.
		/// </summary>
		public const		int			_headTailDistance			= 7;

		public const		int			_jointTailDistance			= 5;
		/// <summary>
		/// _jointMaxAmount is an int cap of 100. At one joint per _jointRegenerateTime of 1.5,
		/// going from zero to the cap would take 150.
		/// </summary>
		public const		int			_jointMaxAmount				= 100;
		public const		float		_jointRegenerateTime		= 1.5f;

		public const		float		_bombDamage					= 10f;
		public const		float		_blastDamage				= 15f;

		public const		int			_tut_destinationAmount		= 3;
		public const		int			_tut_surviveTime			= 10;
		public const		int			_tut_monDestroyAmount		= 2;
		public const		int			_tut_itemGetAmount			= 3;

		public const		float		_laserReloadTime			= 5f;
		public const		float		_laserWarningTime			= 2f;
		public const		float		_laserOnTime				= 2f;

		public const		float		_torpedoReloadTime			= 5f;

		public const		float		_fuelActivateDistance		= 10f;

		public const		float		_objectFadeSpeed			= 1f;

		public const		float		_bgmChangeScore				= 5000f;

		public const		float		_enemyFadeSpeed				= 1f;

		// Enemy
		public const		float		_apacheReloadTime			= 6f;

		/// <summary>
		/// Counts in the enemy, boss and event groups, such as _carrierPawnCnt = 8 and
		/// _nuclearBombCnt = 100, are floats. Code that uses one as a loop bound or array size must
		/// cast it to int.
		/// </summary>
		public const		float		_carrierPawnCnt				= 8f;
		public const		float		_carrierPawnFirstCnt		= 2f;
		public const		float		_carrierPawnRegenerateTime	= 3f;

		public const		float		_valkyrieBulletsCnt			= 10f;
		public const		float		_valkyrieReloadTime			= 10f;
		public const		float		_valkyrieDistance			= 50;

		public const		float		_rockWormTailCnt			= 10f;
		public const		float		_rockWormTailRegenerateTime	= 5f;

		public const		float		_wraithReloadTime			= 5f;

		public const		float		_intercepterDistance		= 20f;

		public const		float		_raidenReloadTime			= 5f;

		/// <summary>
		/// Values such as 120 here and 50 above are int literals stored in float constants. The
		/// implicit conversion is exact for numbers this small.
		/// </summary>
		public const		float		_hardRockWormTime			= 120;
		public const		float		_hardRockWormReloadTime		= 10f;
		public const		float		_hardRockWormDistance		= 25f;

		public const		float		_hardValkyrieTime			= 160;
		public const		float		_hardValkyrieReloadTime		= 7.5f;

		public const		float		_hardCarrierTime			= 200;

		public const		float		_hardIntercepterReloadTime	= 5f;

		public const		float		_hardWraithTime				= 240;
		public const		float		_hardWraithMissilesCnt		= 3f;
		public const		float		_hardWraithReloadTime		= 7.5f;

		public const		float		_hardApacheTime				= 280;
		public const		float		_hardApacheReloadTime		= 6f;
		public const		float		_hardApacheBulletsCnt		= 3f;

		/// <summary>
		/// Black Eagle, Tomcat and Apache all share 280, so all three thresholds are crossed
		/// together when checked against one timer.
		/// </summary>
		public const		float		_hardBlackEagleTime			= 280;
		public const		float		_hardTomcatTime				= 280;

		public const		float		_hardMadDogTime				= 320;
		public const		float		_hardRaidenTime				= 360;
		
		// Boss
		public const		float		_bossTomcatBulletsCnt		= 5f;
		public const		float		_bossTomcatReloadTime		= 5f;

		public const		float		_bossApacheReloadTime		= 5f;
		public const		float		_bossApacheBulletsCnt		= 5f;

		public const		float		_bossRockWormReloadTime		= 7.5f;
		public const		float		_bossRockWormBulletsCnt		= 20f;

		public const		float		_bossWraithMissilesCnt		= 3f;
		/// <summary>
		/// The boss Wraith has two separate reload values, 7 for missiles and 2 for bullets, while
		/// each other boss listed here has one.
		/// </summary>
		public const		float		_bossWraithMissilesReloadTime	= 7f;
		public const		float		_bossWraithBulletsReloadTime= 2f;

		public const		float		_bossValkyrieReloadTime		= 10f;

		public const		float		_bossCarrierBulletsCnt		= 10f;
		public const		float		_bossCarrierReloadTime		= 5f;

		public const		float		_bossIntercepterReloadTime	= 3f;

		/// <summary>
		/// Example: a value of 10 multiplied by _easyTomcat, _normalTomcat and _hardTomcat gives 5,
		/// 7 and 10. RockWorm and Carrier give 10 at every difficulty, since all their factors are
		/// 1.
		/// </summary>
		public const		float		_easyTomcat					= 0.5f;
		public const		float		_easyBlackEagle				= 0.5f;
		public const		float		_easyApache					= 0.5f;
		public const		float		_easyRockWorm				= 1f;
		public const		float		_easyWraith					= 0.5f;
		public const		float		_easyValkyrie				= 0.5f;
		public const		float		_easyCarrier				= 1f;
		public const		float		_easyCarrierPawn			= 0.5f;
		public const		float		_easyRaiden					= 0.5f;
		public const		float		_easyRaidenPawn				= 0.5f;
		public const		float		_easyMadDog					= 0.5f;
		public const		float		_easyProjectile				= 0.5f;

		public const		float		_normalTomcat				= 0.7f;
		public const		float		_normalBlackEagle			= 0.75f;
		public const		float		_normalApache				= 0.75f;
		public const		float		_normalRockWorm				= 1f;
		public const		float		_normalWraith				= 0.75f;
		public const		float		_normalValkyrie				= 0.75f;
		public const		float		_normalCarrier				= 1f;
		public const		float		_normalCarrierPawn			= 0.75f;
		public const		float		_normalRaiden				= 0.75f;
		public const		float		_normalRaidenPawn			= 0.75f;
		public const		float		_normalMadDog				= 0.75f;
		public const		float		_normalProjectile			= 0.7f;

		public const		float		_hardTomcat					= 1f;
		public const		float		_hardBlackEagle				= 1f;
		public const		float		_hardApache					= 1f;
		public const		float		_hardRockWorm				= 1f;
		public const		float		_hardWraith					= 1f;
		public const		float		_hardValkyrie				= 1f;
		public const		float		_hardCarrier				= 1f;
		public const		float		_hardCarrierPawn			= 1f;
		public const		float		_hardRaiden					= 1f;
		public const		float		_hardRaidenPawn				= 1f;
		public const		float		_hardMadDog					= 1f;
		public const		float		_hardProjectile				= 1f;

		// Item
		public const		float		_itemEnableTime				= 5f;
		public const		float		_itemFadeSpeed				= 1f;
		public const		float		_keyInterval				= 30f;

		public const		int			_addTailAmount				= 5;
		public const		int			_bigBombAmount				= 10;
		public const		int			_coinAmount					= 5;
		public const		int			_coinsAmount				= 15;
		public const		float		_gravityIncreaseRate		= 10f;
		public const		float		_slowDrag					= 2f;
		public const		float		_slowSpeed					= 0.1f;
		public const		float		_slowCool					= 10f;
		public const		float		_invincibleCool				= 14f;
		public const		float		_singularityCool			= 5f;
		public const		float		_singularityOnTime			= 10.75f;
		public const		float		_seekerMaxDistance			= 15f;
		public const		float		_detachCool					= 3f;

		/// <summary>
		/// _specialEmpRadius (3) is half again the base _empRadius of 2.
		/// </summary>
		public const		float		_empOnTime					= 0.75f;
		public const		float		_empRadius					= 2f;

		public const		float		_specialDetachTime			= 1.5f;
		public const		float		_specialInvincibleSpeed		= 2f;
		public const		float		_specialMissileTime			= 0.75f;
		public const		float		_specialExtraJointTime		= 5f;
		public const		int			_specialExtraJointAmount	= 5;
		public const		float		_specialBigBombDamage		= 2f;
		public const		float		_specialGravityTime			= 5f;
		public const		float		_specialEmpRadius			= 3f;
		public const		float		_specialSlowDiminish		= 1.5f;

		// Event
		public const		float		_eventCoolTime				= 20f;
		public const		float		_eventOnTime				= 30f;
		public const		float		_eventActivationTime		= 3f;
		public const		float		_eventDeactivationTime		= 2f;
		public const		float		_nuclearBombCnt				= 100f;
		public const		float		_invincibleTime				= 11;
		public const		float		_bombGuardCnt				= 30;
		public const		float		_bombGuardTime				= 8;
		public const		float		_feverOnTime				= 5;

		public const		int			_admobFrequency				= 2;

		public const		int			_shareHours					= 12;
		public const		int			_shareReward				= 50;

		public const		int			_maxStage					= 9;
		public const		int			_maxMission					= 9;
		public const		int			_maxPresent					= 50;
		public const		int			_maxSavedCard				= 200;
		public const		int			_hardLevelLimit				= 3000;
		public const		int			_challengeCoinCost			= 300;

		/// <summary>
		/// At one heart per _getHeartMinutes, an empty stock of _maxHeart refills in 5 × 30 = 150
		/// minutes. Keys, at 3 × 60, take 180.
		/// </summary>
		public const		int			_maxHeart					= 5;
		public const		int			_maxKey						= 3;
		public const		float		_getHeartMinutes			= 30.0f;
		public const		float		_getKeyMinutes				= 60.0f;

		/// <summary>
		/// 480 minutes is 8 hours, while _shareHours is kept in whole hours (12). Convert one unit
		/// before comparing the two.
		/// </summary>
		public const		float		_freeGiftMinutes			= 480.0f;

		public const		int			_facebookRequestLimit		= 10;
		public const		int			_challengeModeOpen			= 2;
		public const		int			_infiniteModeOpen			= 2;
	}
}
