// Stand-in for UnityEngine.MonoBehaviour and its coroutines: StartCoroutine / StopCoroutine /
// StopAllCoroutines, Invoke / CancelInvoke, and the yield instructions the scripts use
// (null = next frame, WaitForSeconds, a nested coroutine or IEnumerator). The Engine runs them.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override void PrepareClone(GameObject owner)
        {
            base.PrepareClone(owner);
            awoken = false;
            started = false;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // ---- coroutines ----

        /// <summary>Starts the IEnumerator method of that name (private included); it runs at once up to its first yield.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null, false);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine(methodName, value, true);
        }

        Coroutine StartCoroutine(string methodName, object value, bool withValue)
        {
            if (!CanStart()) return null;
            var m = Messages.Find(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType) || m.GetParameters().Length != (withValue ? 1 : 0))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(m.IsStatic ? null : this, withValue ? new[] { value } : null);
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                return null;
            }
            return Begin(routine, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!CanStart()) return null;
            return Begin(routine, null);
        }

        bool CanStart()
        {
            if (destroyed || gameObjectField == null || !gameObjectField.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (gameObjectField != null ? gameObjectField.name : "") + "' is inactive!");
                return false;
            }
            return true;
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            var state = new CoroutineState { owner = this, name = methodName, root = routine };
            state.stack.Push(routine);
            var handle = new Coroutine { state = state };
            state.handle = handle;
            Engine.Coroutines.Add(state);
            state.Resume();
            return handle;
        }

        /// <summary>Stops every coroutine of this behaviour that was started with that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var co in Engine.Coroutines)
                if (co.owner == this && co.name == methodName) co.done = true;
            Engine.Coroutines.RemoveAll(c => c.done);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in Engine.Coroutines)
                if (co.owner == this && co.root == routine) co.done = true;
            Engine.Coroutines.RemoveAll(c => c.done);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.state.done = true;
            Engine.Coroutines.Remove(routine.state);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutinesOf(this);
        }

        // ---- Invoke ----

        /// <summary>Calls the method of that name after time seconds (even if the object is deactivated meanwhile).</summary>
        public void Invoke(string methodName, float time)
        {
            AddInvoke(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F)");
            AddInvoke(methodName, time, repeatRate);
        }

        void AddInvoke(string methodName, float time, float repeatRate)
        {
            if (Messages.Find(GetType(), methodName) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.Invokes.Add(new InvokeCall { owner = this, method = methodName, due = Engine.NowExact + Math.Max(0f, time), repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.Invokes.RemoveAll(c => c.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Invokes.RemoveAll(c => c.owner == this && c.method == methodName);
        }

        public bool IsInvoking()
        {
            return Engine.Invokes.Exists(c => c.owner == this);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.Invokes.Exists(c => c.owner == this && c.method == methodName);
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Handle of a running coroutine; yielding it waits until that coroutine ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal CoroutineState state;
    }

    /// <summary>Suspends a coroutine for that many simulated seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
