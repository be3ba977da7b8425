// Stand-in for UnityEngine.MonoBehaviour and its coroutines: StartCoroutine / StopCoroutine /
// StopAllCoroutines, Invoke, and the yield instructions the scripts use (null = next frame,
// WaitForSeconds, a nested IEnumerator). The Engine runs them.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        internal override void PrepareClone(GameObject owner)
        {
            base.PrepareClone(owner);
            awoken = false;
            started = false;
        }

        // ---- coroutines ----

        /// <summary>Starts the IEnumerator method of that name (private included); it runs at once up to its first yield.</summary>
        public void StartCoroutine(string methodName)
        {
            if (!CanStart()) return;
            var m = Messages.Find(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(m.IsStatic ? null : this, null);
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                return;
            }
            Begin(routine, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!CanStart()) return;
            Begin(routine, null);
        }

        bool CanStart()
        {
            if (gameObjectField == null || !gameObjectField.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (gameObjectField != null ? gameObjectField.name : "") + "' is inactive!");
                return false;
            }
            return true;
        }

        void Begin(IEnumerator routine, string methodName)
        {
            var state = new CoroutineState { owner = this, name = methodName };
            state.stack.Push(routine);
            Engine.Coroutines.Add(state);
            state.Resume();
        }

        /// <summary>Stops every coroutine of this behaviour that was started with that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var co in Engine.Coroutines)
                if (co.owner == this && co.name == methodName) co.done = true;
            Engine.Coroutines.RemoveAll(c => c.done);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutinesOf(this);
        }

        // ---- Invoke ----

        /// <summary>Calls the method of that name after time seconds (even if the object is deactivated meanwhile).</summary>
        public void Invoke(string methodName, float time)
        {
            if (Messages.Find(GetType(), methodName) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.Invokes.Add(new InvokeCall { owner = this, method = methodName, due = Engine.NowExact + Math.Max(0f, time) });
        }
    }

    /// <summary>Suspends a coroutine for that many simulated seconds.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
