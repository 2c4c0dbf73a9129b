//	Define the Game Directory
namespace Lib {
	/// <summary>
	/// Paths and file names kept as string constants. There are slash-separated asset paths with no
	/// file extension, and file names that start with a slash for joining onto a base directory.
	/// Being const, each string is compiled into the code that uses it.
	/// </summary>
	public class Dir {
		// Data
		public const		string		_skillData					= "Data/SKILL_DATA";
		public const		string		_textData					= "Data/TEXT_DATA";
		public const		string		_achievementData			= "Data/ACHIEVEMENT_DATA";
		public const		string		_missionData				= "Data/CHAL_DATA";
		public const		string		_rewardData					= "Data/CHALRWD_DATA";
		public const		string		_invasionData				= "Data/INV_DATA";
		
		// Object
		public const		string		_player						= "Prefabs/Player/player2D";
		public const		string		_playerBomb					= "Prefabs/Player/playerBomb2D";
		public const		string		_playerProjectile			= "Prefabs/Player/playerProjectile2D";
		public const		string		_playerSingularity			= "Prefabs/Player/playerSingularity2D";
		public const		string		_playerEMP					= "Prefabs/Player/playerEMP2D";
		public const		string		_playerShield				= "Prefabs/Player/playerShield2D";
		public const		string		_playerFuelCarrier			= "Prefabs/Player/playerFuelCarrier2D";
		public const		string		_playerBooster				= "Prefabs/Player/playerBooster2D";
		
		public const		string		_playerBlast				= "Prefabs/Particles/playerBlast2D";
		public const		string		_playerDestroy				= "Prefabs/Particles/player2D_Destroy";

		/// <summary>
		/// _enemy, _boss, _event, _coin and _item end in a plural name, while _bullet, _missile and
		/// _torpedo each name a single prefab.
		/// </summary>
		public const		string		_enemy						= "Prefabs/Enemies/Enemies";
		public const		string		_boss						= "Prefabs/Enemies/Bosses";
		/// <summary>
		/// Projectile and pawn entries name one prefab each by its exact file name. Renaming or
		/// moving an asset breaks the reference until its string here is changed to match.
		/// </summary>
		public const		string		_bullet						= "Prefabs/Enemies/Projectiles/enemyProjectile2D_00_bullet";
		public const		string		_missile					= "Prefabs/Enemies/Projectiles/enemyProjectile2D_01_missile";
		public const		string		_torpedo					= "Prefabs/Enemies/Projectiles/enemyProjectile2D_02_torpedo";
		public const		string		_rockWormTail				= "Prefabs/Enemies/Pawns/enemy2D_rockWormTail";
		public const		string		_carrierPawn				= "Prefabs/Enemies/Pawns/enemy2D_carrierPawn";
		public const		string		_raidenPawn					= "Prefabs/Enemies/Pawns/enemy2D_raidenPawn";
		public const		string		_enemyDestroy				= "Prefabs/Particles/enemy2D_Destroy";
		public const		string		_moveTarget					= "Prefabs/Other/moveTarget";
		public const		string		_event						= "Prefabs/Events";

		public const		string		_coin						= "Prefabs/Items/Coins";
		public const		string		_item						= "Prefabs/Items/Items";
		public const		string		_document					= "Prefabs/Items/Others/item2D_00_document";
		public const		string		_trail						= "Prefabs/Other/trail2D";
		public const		string		_laserObstacle				= "Prefabs/Other/laser_Obstacle";
		public const		string		_torpedoObstacle			= "Prefabs/Other/torpedo_Obstacle";
		
		// Sound & Font
		public const		string		_audio						= "AudioClips/Sounds";
		public const		string		_bgm						= "AudioClips/BGM";

		/// <summary>
		/// One font path per language: Korean, English and Vietnamese each get their own, and
		/// _otherFont is the fourth.
		/// </summary>
		public const		string		_koreanFont					= "Fonts/BMDOHYEON_ttf";
		public const		string		_englishFont				= "Fonts/Exo2-SemiBold";
		public const		string		_vietnameseFont				= "Fonts/aachenb";
		public const		string		_otherFont					= "Fonts/LeagueGothic-Regular";
		
		// NGUI
		public const		string		_NGUITutorialIndicator		= "Prefabs/NGUI/container_IndicatorTutorial";
		public const		string		_NGUICard					= "Prefabs/NGUI/container_Card";
		public const		string		_NGUICardPack				= "Prefabs/NGUI/container_CardPack";
		public const		string		_NGUIProductPack			= "Prefabs/NGUI/container_ProductPack";
		public const		string		_NGUIOpenIndicator			= "Prefabs/NGUI/container_IndicatorOpen";
		public const		string		_NGUIArrowIndicator			= "Prefabs/NGUI/container_IndicatorArrow";
		public const		string		_NGUIAchievement			= "Prefabs/NGUI/container_Achievement";
		public const		string		_NGUIPresent				= "Prefabs/NGUI/container_Present";
		public const		string		_NGUIReward					= "Prefabs/NGUI/container_reward";
		public const		string		_NGUIFacebook				= "Prefabs/NGUI/container_facebook";
		public const		string		_NGUIDailyBonusReward		= "Prefabs/NGUI/container_DailyBonusReward";
		public const		string		_NGUILeaderboardUser		= "Prefabs/NGUI/container_LeaderboardUser";
		public const		string		_NGUILeaderboardReward		= "Prefabs/NGUI/container_LeaderboardReward";
		public const		string		_NGUIMail					= "Prefabs/NGUI/store_Mail";
		public const		string		_NGUIMailBox				= "Prefabs/NGUI/store_MailBox";
		public const		string		_NGUIRequest				= "Prefabs/NGUI/container_Request";
		public const		string		_NGUIRequestBox				= "Prefabs/NGUI/popUp_RequestBox";

		public const		string		_NGUIJoystick				= "Prefabs/NGUI/widget_Joystick";
		public const		string		_NGUILoadingWidget			= "Prefabs/NGUI/widget_Loading";
		public const		string		_NGUISceneLoad				= "Prefabs/NGUI/widget_SceneLoad";
		public const		string		_NGUIStatusBar				= "Prefabs/NGUI/widget_StatusBar";

		public const		string		_NGUISingleCardEffect		= "Prefabs/NGUI/effect_SingleCardPack";
		public const		string		_NGUIMultipleCardEffect		= "Prefabs/NGUI/effect_MultipleCardPack";
		public const		string		_NGUIMergeCardEffect		= "Prefabs/NGUI/effect_MergeCard";
		public const		string		_NGUICardCheckEffect		= "Prefabs/NGUI/effect_CardCheck";

		/// <summary>
		/// _nguiPlay_cnt breaks the _NGUI naming of its neighbours but points into the same folder.
		/// </summary>
		public const		string		_nguiPlay_cnt				= "Prefabs/NGUI/label_AddCnt";

		public const		string		_NGUIClassicGameOver		= "Prefabs/NGUI/gameOver_Classic";
		public const		string		_NGUIMissionStart			= "Prefabs/NGUI/gameStart_MissionStart";
		public const		string		_NGUIMissionResult			= "Prefabs/NGUI/gameOver_MissionResult";
		public const		string		_NGUIMissionFailed			= "Prefabs/NGUI/gameOver_MissionFailed";
		public const		string		_NGUIInvasionGameOver		= "Prefabs/NGUI/gameOver_Invasion";

		public const		string		_NGUIPause					= "Prefabs/NGUI/popUp_Pause";
		public const		string		_NGUIClassicShare			= "Prefabs/NGUI/popUp_Share";
		public const		string		_NGUISkillDescription		= "Prefabs/NGUI/popUp_SkillDescription";
		public const		string		_NGUIDescription			= "Prefabs/NGUI/popUp_Description";
		public const		string		_NGUIInfoPopUp				= "Prefabs/NGUI/popUp_Info";
		public const		string		_NGUIStoryTextPopUp			= "Prefabs/NGUI/popUp_StoryText";
		public const		string		_NGUITutorialPopUp			= "Prefabs/NGUI/popUp_Tutorial";
		public const		string		_NGUICardInfoPopUp			= "Prefabs/NGUI/popUp_CardInfo";
		public const		string		_NGUICardPackPopUp			= "Prefabs/NGUI/popUp_CardPack";
		public const		string		_NGUIProductPopUp			= "Prefabs/NGUI/popUp_ProductPack";
		public const		string		_NGUIRewardInfoPopUp		= "Prefabs/NGUI/popUp_RewardInfo";
		public const		string		_NGUIDailyBonusPopUp		= "Prefabs/NGUI/popUp_DailyBonus";
		public const		string		_NGUIKeyboardPopUp			= "Prefabs/NGUI/popUp_Keyboard";
		public const		string		_NGUILeaderboard			= "Prefabs/NGUI/popUp_Leaderboard";
		public const		string		_NGUIRewardList				= "Prefabs/NGUI/popUp_RewardList";

		/// <summary>
		/// Atlas paths are split between Sprites/Heroes and Sprites/Objects, and _challengeMap sits
		/// under Sprites/Maps.
		/// </summary>
		public const		string		_playerAtlas				= "Sprites/Heroes/playerAtlas";
		public const		string		_boosterAtlas				= "Sprites/Heroes/boosterAtlas";
		public const		string		_objectAtlas				= "Sprites/Objects/objectAtlas";

		public const		string		_challengeMap				= "Sprites/Maps/challengeMap";

		// File IO
		public const		string		_openPath					= "/Unity/09ac64ea-bf34-8ae6-db36-ac6d5fab1cda";
		
		// Card
		public const		string		_cardFile_00				= "/tb_card_00.dat";				// 카드 위치 정보 파일 1
		public const		string		_cardFile_01				= "/tb_card_01.dat";				// 카드 위치 정보 파일 2
		public const		string		_cardFile_02				= "/config";						// 카드 위치 정보 파일 3
		public const		string		_cardFakeFile				= "/tb_discarded_00.dat";			// dummy file


		public const		string		_achievementFile_00			= "/tb_achievement_00.dat";			// Achievement 파일 1
		/// <summary>
		/// The three /services/ names differ only in their last character, so a one-character slip
		/// would point two features at the same file.
		/// </summary>
		public const		string		_achievementFile_01			= "/services/ec71d4c4";				// Achievement hidden 파일
		
		public const		string		_presentFile_00				= "/tb_present_00.dat";				// Gift 파일 1
		public const		string		_presentFile_01				= "/services/ec71d4c6";				// Gift hidden 파일
		
		public const		string		_trackFile_00				= "/tb_track_00.dat";				// Analytics 파일 1
		public const		string		_trackFile_01				= "/services/ec71d4c7";				// Analytics hidden 파일
		
		public const		string		_marketFile_00				= "/tb_market_00.dat";				// InApp 파일 1
		/// <summary>
		/// Unlike the achievement, present and track hidden files, the market hidden file stays at
		/// the top level as a .dat. Market alone has a third entry, /system.
		/// </summary>
		public const		string		_marketFile_01				= "/tb_market_01.dat";				// InApp hidden 파일
		public const		string		_marketFile_02				= "/system";
		
		public const		string		_playerServerInfoFile_00	= "/tb_playerServerInfo_00.dat";	// Reward

		/// <summary>
		/// _playerServerInfoFile_01 is the bare /server name, alongside the .dat one.
		/// </summary>
		public const		string		_playerServerInfoFile_01	= "/server";
	}
}
