/*
 * Builds NGUI popups, indicators, game-over screens and cards. Each builder loads a prefab from a
 * Resources path, adds it under the given parent with NGUITools.AddChild and fetches its
 * controller component. Most builders then copy their arguments onto that component's fields or
 * pass them to a setup call before returning it. The paths must match prefabs under a Resources
 * folder, since Resources.Load returns null for a missing one. Values are assigned after AddChild,
 * so they land after the new object's Awake has run (when the prefab is active) but before its
 * Start.
 */
using UnityEngine;

namespace Util
{
    public static class GameNGUI
    {
        public static NGUIPopUp_StoryText StoryText(GameObject parent)
        {
            // No delay is set here, so _delay keeps whatever value the prefab holds; the overload
            // below sets it from the caller.
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_StoryText") as GameObject);
            return popUpObject.GetComponent<NGUIPopUp_StoryText>();
        }

        public static NGUIPopUp_StoryText StoryText(GameObject parent, float delay)
        {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_StoryText") as GameObject);
            NGUIPopUp_StoryText popUpControl = popUpObject.GetComponent<NGUIPopUp_StoryText>();
            popUpControl._delay = delay;

            return popUpControl;
        }

        public static NGUITutorial_Indicator TutorialIndicator(GameObject parent, Transform target, bool isInterface)
        {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_IndicatorTutorial") as GameObject);
            NGUITutorial_Indicator indicatorControl = popUpObject.GetComponent<NGUITutorial_Indicator>();
            // _Target is assigned before SetArrow and TrackTraget run, and both calls receive the
            // same isInterface flag.
            indicatorControl._Target = target;
            indicatorControl.SetArrow(isInterface);
            indicatorControl.TrackTraget(isInterface);

            return indicatorControl;
        }

        public static NGUIGame_OpenIndicator OpenIndicator(GameObject parent, Event_General target)
        {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_IndicatorOpen") as GameObject);
            NGUIGame_OpenIndicator indicatorControl = popUpObject.GetComponent<NGUIGame_OpenIndicator>();
            // This indicator is given the Event_General itself, not a Transform as the arrow and
            // tutorial indicators are.
            indicatorControl._Event = target;

            return indicatorControl;
        }

        public static NGUIGame_ArrowIndicator ArrowIndicator(GameObject parent, Transform target)
        {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_IndicatorArrow") as GameObject);
            NGUIGame_ArrowIndicator indicatorControl = popUpObject.GetComponent<NGUIGame_ArrowIndicator>();
            indicatorControl._Target = target;

            return indicatorControl;
        }

        public static NGUIGame_Pause PausePopUp(GameObject parent)
        {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Pause") as GameObject);
            return popUpObject.GetComponent<NGUIGame_Pause>();
        }

        public static NGUIClassic_GameOver ClassicGameOver(GameObject parent, int score, int coin, float playTime)
        {
            GameObject gameOverObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/gameOver_Classic") as GameObject);
            NGUIClassic_GameOver gameOverControl = gameOverObject.GetComponent<NGUIClassic_GameOver>();
            // The score, coin count and play time are only stored on the screen's fields here;
            // this method neither shows nor saves them.
            gameOverControl._score = score;
            gameOverControl._coin = coin;
            gameOverControl._playTime = playTime;

            return gameOverControl;
        }

        public static NGUIClassic_PopUp_Share Share(GameObject parent)
        {
            GameObject popUpObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/popUp_Share") as GameObject);
            return popUpObject.GetComponent<NGUIClassic_PopUp_Share>();
        }

        public static NGUIChallenge_MissionStart MissionStart(GameObject parent, int textNo, int monIndex, int cntCond, float timeCond)
        {
            GameObject missionStartObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/gameStart_MissionStart") as GameObject);
            NGUIChallenge_MissionStart missionStartControl = missionStartObject.GetComponent<NGUIChallenge_MissionStart>();
            // Mission data goes through a single SetMission call rather than separate fields, so
            // the four values must keep the textNo, monIndex, cntCond, timeCond order.
            missionStartControl.SetMission(textNo, monIndex, cntCond, timeCond);

            return missionStartControl;
        }

        /// <summary>
        /// The result, failure and invasion game-over screens receive no values from the caller and
        /// are returned exactly as the prefab builds them.
        /// </summary>
        public static NGUIChallenge_MissionResult MissionResult(GameObject parent)
        {
            GameObject missionSuccess = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/gameOver_MissionResult") as GameObject);
            return missionSuccess.GetComponent<NGUIChallenge_MissionResult>();
        }

        public static NGUIChallenge_MissionFailed MissionFailed(GameObject parent)
        {
            GameObject missionFailed = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/gameOver_MissionFailed") as GameObject);
            return missionFailed.GetComponent<NGUIChallenge_MissionFailed>();
        }

        public static NGUIInvasion_GameOver InvasionGameOver(GameObject parent)
        {
            GameObject gameOverObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/gameOver_Invasion") as GameObject);
            return gameOverObject.GetComponent<NGUIInvasion_GameOver>();
        }

        public static NGUI_Card InvasionCard(GameObject parent, Card card, Vector2 v2_Scale)
        {
            GameObject cardObject = NGUITools.AddChild(parent, Resources.Load("Prefabs/NGUI/container_Card") as GameObject);
            // The Vector2 scale converts to a Vector3 with z set to 0, so (1.2, 1.2) becomes (1.2,
            // 1.2, 0). The scale is applied before the card data is assigned.
            cardObject.transform.localScale = v2_Scale;
            NGUI_Card cardControl = cardObject.GetComponent<NGUI_Card>();
            cardControl.Card = card;

            return cardControl;
        }
    }
}
