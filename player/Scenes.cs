// The scenes' objects, which the scene assets (not in the repo) would hold: only what the game's code looks up.
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Creates a build scene's objects (Lib.Scn numbers the scenes). Scene 0 gets the logo panels
    /// that LogoManager and NGUILogo_WarningPanel find by name, and LogoManager; every other scene
    /// gets its manager and the interface root the managers add their views under.
    /// </summary>
    public static class Scenes
    {
        public static void Setup(int index)
        {
            if (index != Lib.Scn._00Logo) Root();
            switch (index)
            {
                case Lib.Scn._00Logo:
                    // The warning is faded in by NGUILogo_WarningPanel, so it starts hidden.
                    Panel<NGUILogo_WarningPanel>("warning_Panel", "dataWarning_Widget").alpha = 0f;
                    Panel<NGUILogo_LogoPanel>("logo_Panel", "logo_Widget");
                    // After the panels: its Awake finds them.
                    Manager<LogoManager>("logoManager");
                    // Kept across scenes (its Awake); its Start must have run before the title plays music.
                    Manager<AudioManager>("audioManager");
                    break;
                case Lib.Scn._01Title:          Manager<TitleManager>("titleManager"); break;
                case Lib.Scn._02ClassicSelect:
                case Lib.Scn._04ChallengeSelect:
                case Lib.Scn._12InvasionSelect: Manager<SelectManager>("selectManager"); break;
                case Lib.Scn._03ClassicPlay:    Manager<ClassicManager>("classicManager"); break;
                case Lib.Scn._05ChallengePlay:  Manager<ChallengeManager>("challengeManager"); break;
                case Lib.Scn._06Card:           Manager<CardManager>("cardManager"); break;
                case Lib.Scn._07Merge:          Manager<MergeManager>("mergeManager"); break;
                case Lib.Scn._08Store:          Manager<StoreManager>("storeManager"); break;
                case Lib.Scn._09Setting:        Manager<OptionManager>("optionManager"); break;
                case Lib.Scn._10Achievements:   Manager<AchievementsManager>("achievementsManager"); break;
                case Lib.Scn._11TutorialPlay:   Manager<TutorialManager>("tutorialManager"); break;
                case Lib.Scn._13InvasionPlay:   Manager<InvasionManager>("invasionManager"); break;
                case Lib.Scn._99Debug:          Manager<TestManager>("testManager"); break;
            }
        }

        /// <summary>
        /// The interface root: its camera (the status bar places itself by it) and the two panels
        /// that every manager finds by name and adds its views under (the status bar needs its
        /// parent). Other scene objects are not made: views that look for them go to the root.
        /// </summary>
        public static void Root()
        {
            GameObject root = new GameObject("UI Root");
            root.layer = 5;
            foreach (string name in new[] { "Camera", "scene_Panel", "popUp_Panel" })
            {
                GameObject child = new GameObject(name);
                child.layer = 5;
                child.transform.parent = root.transform;
                if (name == "Camera") child.AddComponent<Camera>();
            }
        }

        static T Manager<T>(string name) where T : MonoBehaviour
        {
            return new GameObject(name).AddComponent<T>();
        }

        /// <summary>A panel with its widget child, made before the panel's component (its Awake finds the child).</summary>
        static UIWidget Panel<T>(string name, string widgetName) where T : MonoBehaviour
        {
            GameObject panel = new GameObject(name);
            GameObject widget = new GameObject(widgetName);
            widget.transform.parent = panel.transform;
            UIWidget w = widget.AddComponent<UIWidget>();
            panel.AddComponent<T>();
            return w;
        }
    }
}
