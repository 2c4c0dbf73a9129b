/*
 * Checks the challenge mode's mission manager: the mission text and kill count it writes onto the
 * mission widget, what ending a mission stores, and that event spawning keeps frames running. The
 * constructor builds the widget children by name and adds the manager last, so the first mission
 * of stage 3 is already set up when each test starts. Label reads the widget's labels back for the
 * asserts.
 */
using System;
using System.Threading.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ChallengeTests : GameTest
    {
        /// <summary>
        /// Root of the mission widget. Child hangs every label under it, so Label can find them by
        /// name.
        /// </summary>
        private readonly GameObject _widget;
        /// <summary>
        /// The mission part of the ChallengeManager made in the constructor.
        /// </summary>
        private readonly ChallengeManager_Mission _missions;

        /// <summary>
        /// Builds the scene-5 objects the mission manager reaches (mission widget, gameOver panel), adds the
        /// manager as the scene does and lets the first mission (stage 3, type 0: 16 kills in 60 s) set up.
        /// </summary>
        public ChallengeTests()
        {
            // Set before the manager is added, so the first mission comes from stage 3.
            ChallengeManager_Mission.StageLevel = 3;
            _widget = new GameObject("mission_Widget");
            _widget.AddComponent<UIWidget>();
            Child("missionIndex_Label").AddComponent<UILabel>();
            Child("missionInfo_Sprite").AddComponent<UISprite>();
            GameObject info = Child("missionInfo_Label");
            info.AddComponent<UILabel>();
            // An empty font-size array, as GameTest.Add gives every localisation label.
            info.AddComponent<NGUILabel_Localization>().i_fontSizeArray = new int[0];
            GameObject time = Child("missionTime_Label");
            time.AddComponent<UILabel>();
            time.AddComponent<NGUIChallenge_MissionTimeLabel>();
            _widget.AddComponent<NGUIChallenge_MissionWidget>();
            new GameObject("gameOver_Panel");

            _missions = new GameObject("challengeManager").AddComponent<ChallengeManager>()._MissionManager;
            // Three frames let the manager and the widget start and write the first mission.
            Engine.RunFrames(3);
        }

        private GameObject Child(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = _widget.transform;
            return go;
        }

        private string Label(string name)
        {
            return _widget.transform.Find(name).GetComponent<UILabel>().text;
        }

        [Fact]
        public void MissionConditionsFromDataAndItsKillsShowOnTheWidget()
        {
            // Stage 3 and mission 0 are shown as "4-1".
            Assert.Equal("4-1", Label("missionIndex_Label"));
            Assert.Equal("[000000]Defeat 16 enemies in 60 seconds", Label("missionInfo_Label"));
            Assert.Equal("60", Label("missionTime_Label"));

            _missions.EnemyCnt("x", false);   // before the mission runs: dropped
            _missions.StartMission();
            _missions.EnemyCnt("x", false);
            _missions.EnemyCnt("x", false);

            // Only the two kills after StartMission count, so the widget shows 2 of the 16 kills.
            Assert.EndsWith("2/16", Label("missionInfo_Label"));
        }

        [Fact]
        public void FailedMissionLeavesIndexAndBestScore()
        {
            _missions.StartMission();
            _missions.EndMission(false);
            // 180 frames let the end-of-mission sequence run through to its game-over panel.
            Engine.RunFrames(180);

            Assert.False(ChallengeManager_Mission.InMission);
            Assert.Equal(0, ChallengeManager_Mission.MissionIndex);
            // A failed mission stores no best score.
            Assert.Equal(0, ObscuredPrefs.GetInt("ChallBestScore"));
            Assert.NotNull(GameObject.Find("gameOver_MissionFailed"));
        }

        [Fact]
        public void SucceededMissionStoresBestScoreAndContinueMovesOn()
        {
            _missions.StartMission();
            _missions.EndMission(true);
            Engine.RunFrames(180);

            Assert.False(ChallengeManager_Mission.InMission);
            Assert.Equal(401, ObscuredPrefs.GetInt("ChallBestScore"));   // 100 + 100 * stage 3 + mission 0 + 1

            ObscuredPrefs.SetBool("MissionContinuePopUp", false);
            // The continue button is clicked the way NGUI sends clicks, by a message to its
            // object.
            GameObject.Find("gameOver_MissionResult").transform.Find("result_Widget/continue_Button").gameObject.SendMessage("OnClick");
            Engine.RunFrames(3);

            // Continuing moves to mission 1, shown as "4-2".
            Assert.Equal(1, ChallengeManager_Mission.MissionIndex);
            Assert.Equal("4-2", Label("missionIndex_Label"));
        }

        [Fact]
        public async Task EventSpawn_WaitsWhileEveryPillarHoldsAnEvent()
        {
            // As after the broken-event start, which puts an event on every pillar.
            for (int i = 0; i < 3; i++)
            {
                GameObject pillar = new GameObject("pillar" + i);
                pillar.AddComponent<CircleCollider2D>();
                // Three active pillars with colliders, which the event spawn start fills.
                pillar.AddComponent<Pillar_Control>()._isActive = true;
            }
            new GameObject("eventManager").AddComponent<GameManager_Event>().ChallengeStartEventSpawn();

            // The spawn loop starts picking after 10 seconds; frames must go on past that.
            Task frames = Task.Run(() => Engine.RunFrames(900));
            // The frames run on another task, so a loop that never returns fails the test after 30
            // real seconds instead of hanging it.
            Assert.True(await Task.WhenAny(frames, Task.Delay(TimeSpan.FromSeconds(30))) == frames, "the frame froze");
        }
    }
}
