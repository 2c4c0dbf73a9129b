using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Every test starts the engine afresh in its own temporary save folder, with the game's
    /// static state back at its initial values, as a new start of the game would have it.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string SaveFolder;
        /// <summary>The exceptions logged during the test.</summary>
        protected readonly List<string> Errors = new List<string>();

        protected GameTest()
        {
            SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveFolder);
            Restart();
            Application.logMessageReceived += CollectErrors;
        }

        private void CollectErrors(string message, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) Errors.Add(message + "\n" + stackTrace);
        }

        protected void NoErrors() => Assert.True(Errors.Count == 0, string.Join("\n----\n", Errors));

        /// <summary>The engine and the game's memory as a new process has them, on the same save folder.</summary>
        protected void Restart()
        {
            Engine.Boot(SaveFolder);
            // Twice: an initialiser may read another type's statics (PlayerInfo_Solravio's folders come
            // from Util.Other's cached path), which the first round may not have reset yet.
            ResetStatics(typeof(LogoManager).Assembly);
            ResetStatics(typeof(LogoManager).Assembly);
        }

        public virtual void Dispose()
        {
            Application.logMessageReceived -= CollectErrors;
            Engine.Boot(SaveFolder);
            try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Clears the static fields of every type of the game and runs its static initialisers again.
        /// </summary>
        private static void ResetStatics(Assembly assembly)
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var type in assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition)
                {
                    continue;
                }
                foreach (var field in type.GetFields(flags))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                    }
                }
                if (type.TypeInitializer != null)
                {
                    // Reflection runs a class constructor only once per process; a call from IL runs it again.
                    var init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
                    ILGenerator il = init.GetILGenerator();
                    il.Emit(OpCodes.Call, type.TypeInitializer);
                    il.Emit(OpCodes.Ret);
                    ((Action)init.CreateDelegate(typeof(Action)))();
                }
            }
        }

        /// <summary>
        /// What a screen's scene holds besides its manager: the interface root as the player makes it,
        /// the effect and loading panels, and the sound player, up since the first scene.
        /// </summary>
        protected static void Scene()
        {
            _ = AudioManager.Instance;
            Player.Scenes.Root();
            Add("effect_Panel");
            Add("loading_Panel");
            Engine.Step();
        }

        /// <summary>A scene object at the path (made where missing; the first name is a scene root), with the components added.</summary>
        protected static GameObject Add(string path, params Type[] components)
        {
            string[] names = path.Split('/');
            Transform t = (GameObject.Find(names[0]) ?? new GameObject(names[0])).transform;
            foreach (string name in names.Skip(1))
            {
                Transform child = t.Find(name);
                if (child == null) (child = new GameObject(name).transform).parent = t;
                t = child;
            }
            foreach (Type type in components) t.gameObject.AddComponent(type);
            NGUILabel_Localization label = t.GetComponent<NGUILabel_Localization>();
            if (label != null) label.i_fontSizeArray = new int[0];
            return t.gameObject;
        }

        /// <summary>A click, delivered as NGUI delivers it.</summary>
        protected static void Click(GameObject go) => UICamera.Notify(go, "OnClick", null);

        protected static void Click(string path) => Click(GameObject.Find(path));

        /// <summary>Runs frames until the condition holds, and fails the test if it never does.</summary>
        protected static void RunUntil(Func<bool> condition, int maxFrames = 20000)
        {
            Assert.True(Engine.RunUntil(condition, maxFrames), "the condition was not reached in time");
        }
    }
}
