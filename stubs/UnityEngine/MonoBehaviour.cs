// Stands in for UnityEngine.Behaviour and MonoBehaviour: enabled, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        /// <summary>Turning a script on or off while its object is active calls OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && b.m_Awoken && !m_Destroyed && gameObject.activeInHierarchy)
                {
                    Engine.Send(b, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>Runs the routine up to its first yield now; it goes on in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.s_Coroutines.Add(co);
            co.Run();
            return co;
        }

        public void StopAllCoroutines() => Coroutine.StopAll(this);

        /// <summary>Stops a coroutine this script started, by its handle or by the routine it was given.</summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == (object)this) routine.m_Done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.s_Coroutines)
            {
                if (co.m_Owner == (object)this && co.m_Routine == routine) co.m_Done = true;
            }
        }

        /// <summary>Calls the method of that name (any access) after time seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.s_Invokes.Add(new Engine.Invocation { Target = this, Method = methodName, At = Time.s_Time + time, Frame = Time.frameCount });
        }
    }
}
