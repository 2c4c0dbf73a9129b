//	Define the Local Pref
namespace Lib {
	public class Pref {
		/// <summary>
		/// PlayerPrefs key names. Changing a string orphans data already saved under the old key.
		/// </summary>
		public const		string		_appID								= "AppID";						// appID

		public const		string		_firstPlay							= "FirstPlay";					// 최초 플레이 체크
		public const		string		_classicLevel						= "ClassicLevel";				// 클래식 모드의 최고 레벨 기록

		/// <summary>
		/// These keys are shorter than the constant names; keep the exact strings.
		/// </summary>
		public const		string		_classicEasyBestScore				= "ClassEasyBestScore";			// 클래식 모드의 EASY 최고 점수 기록
		public const		string		_classicNormalBestScore				= "ClassNormBestScore";			// 클래식 모드의 NORMAL 최고 점수 기록
		public const		string		_classicHardBestScore				= "ClassHardBestScore";			// 클래식 모드의 HARD 최고 점수 기록

		public const		string		_challengeLevel						= "ChallengeLevel";				// 챌린지 모드의 레벨 기록
		public const		string		_challengeBestScore					= "ChallBestScore";				// 챌린지 모드의 최고 생존 시간 기록
		
		public const		string		_lastRateUs							= "LastRateUs";					// 마지막으로 Rate Pop-up을 진행한 시간
		public const		string		_nextHeartTime						= "HeartDateTime";				// Heart Timer
		public const		string		_nextKeyTime						= "KeyDateTime";				// Key Timer
		/// <summary>
		/// Key with no comment; it is stored the same way as the others.
		/// </summary>
		public const		string		_hasLoggedIn						= "LoggedIn";
		public const		string		_joystickPos						= "JoystickPosition";			// 조이스틱 Joystick 포스 체크
		public const		string		_facebookRequestCnt					= "FacebookRequestCount";		// Facebook Request Count

		public const		string		_classicAdmobCnt					= "ClassicAdmobCnt";			// 전면 광고 출력 빈도
		public const		string		_classicStoryInt					= "ClassicStoryInt";
		public const		string		_classicTauntCnt					= "ClassicTauntCnt";			// Taunt

		public const		string		_invasionBestScore					= "InvasionBestScore";			// Best Score

		// Options
		public const		string		_music								= "Music";						// BGM 키
		public const		string		_sfx								= "SoundEffect";				// SFX 키
		public const		string		_push								= "Push";						// 푸시 알림
		public const		string		_joystic							= "Joystick";					// 조이스틱 체크
		public const		string		_language							= "Language";					// 언어 체크
		public const		string		_showMissionContinue				= "MissionContinuePopUp";

		// Store
		public const		string		_inAppUser							= "InAppUser";					// InApp 결재 유저인지 여부

		// Analytics
		public class Analytics {
			/// <summary>
			/// Keys for analytics counters, kept separate from the save keys below.
			/// </summary>
			public const	string		_bricksPack_1						= "BricksPack.1";
			public const	string		_bricksPack_2						= "BricksPack.2";
			public const	string		_bricksPack_3						= "BricksPack.3";
			public const	string		_bricksPack_4						= "BricksPack.4";
			public const	string		_bricksPack_5						= "BricksPack.5";
			public const	string		_bricksPack_6						= "BricksPack.6";

			/// <summary>
			/// Same strings as the outer _1x1CardCnt group, so both sets point at the same stored
			/// values.
			/// </summary>
			public const	string		_1x1CardCnt							= "1x1CardPackCnt";				// 1x1 카드팩
			public const	string		_1x5CardCnt							= "1x5CardPackCnt";				// 1x5 카드팩
			public const	string		_2x1CardCnt							= "2x1CardPackCnt";				// 2x1 카드팩
			public const	string		_2x5CardCnt							= "2x5CardPackCnt";				// 2x5 카드팩
			
			/// <summary>
			/// These duplicate the outer merge-count keys by string, so they read and write the
			/// same entries.
			/// </summary>
			public const	string		_level1MergeCnt						= "Lvl1MergeCnt";				// 합성 성공 횟수
			public const	string		_level2MergeCnt						= "Lvl2MergeCnt";				// 합성 성공 횟수
			public const	string		_level3MergeCnt						= "Lvl3MergeCnt";				// 합성 성공 횟수
			public const	string		_level4MergeCnt						= "Lvl4MergeCnt";				// 합성 성공 횟수
			public const	string		_superCardMergeCnt					= "SuperMergeCnt";				// 합성 성공 횟수
		}

		public const		string		_classicEasyCnt						= "ClassEasyCnt";				// Classic Easy Mode 카드 수집 여부
		public const		string		_classicNormalCnt					= "ClassNormCnt";				// Classic Normal Mode 카드 수집 여부 
		public const		string		_classicHardCnt						= "ClassHardCnt";				// Classic Hard Mode 카드 수집 여부

		public const		string		_classicNormalDestroyCnt			= "ClassNormDestroyCnt";		// Classic Normal Mode 몬스터 파괴 횟수
		public const		string		_classicMutDestroyCnt				= "ClassMutDestroyCnt";			// Classic Mutant Mode 몬스터 파괴 횟수
		
		public const		string		_challengeCnt						= "ChalCnt";					// Challenge Mode 카드 수집 여부

		public const		string		_level1CardCnt						= "Lvl1CardCnt";				// 레벨 1 카드팩 획득 횟수
		public const		string		_level2CardCnt						= "Lvl2CardCnt";				// 레벨 2 카드팩 획득 횟수
		public const		string		_level3CardCnt						= "Lvl3CardCnt";				// 레벨 3 카드팩 획득 횟수
		public const		string		_level4CardCnt						= "Lvl4CardCnt";				// 레벨 4 카드팩 획득 횟수
		public const		string		_level5CardCnt						= "Lvl5CardCnt";				// 레벨 5 카드팩 획득 횟수
		public const		string		_superCardCnt						= "SuperCardCnt";				// 슈퍼 카드팩 획득 횟수
		
		/// <summary>
		/// Same strings as Analytics._level*MergeCnt; changing one without the other splits the
		/// stored counts.
		/// </summary>
		public const		string		_level1MergeCnt						= "Lvl1MergeCnt";				// 합성 성공 횟수
		public const		string		_level2MergeCnt						= "Lvl2MergeCnt";				// 합성 성공 횟수
		public const		string		_level3MergeCnt						= "Lvl3MergeCnt";				// 합성 성공 횟수
		public const		string		_level4MergeCnt						= "Lvl4MergeCnt";				// 합성 성공 횟수
		public const		string		_superCardMergeCnt					= "SuperMergeCnt";				// 합성 성공 횟수
		
		public const		string		_highestFailMerge					= "HighestFailPercent";			// 합성 실패 시 가장 높은 확률
		/// <summary>
		/// Counts merge failures at 100 percent and at 40 percent respectively.
		/// </summary>
		public const		string		_100PerMergeCnt						= "100PerMergeCnt";				// 합성 실패 시 if(percent == 100)
		public const		string		_40PerMergeCnt						= "40PerMergeCnt";				// 합성 실패 시 if(percent == 40)
		
		public const		string		_1x1CardCnt							= "1x1CardPackCnt";				// 1x1 카드팩
		public const		string		_1x5CardCnt							= "1x5CardPackCnt";				// 1x5 카드팩
		public const		string		_2x1CardCnt							= "2x1CardPackCnt";				// 2x1 카드팩
		public const		string		_2x5CardCnt							= "2x5CardPackCnt";				// 2x5 카드팩
	}
}
