// Stand-in for UnityEngine's MonoBehaviour, coroutines and yield instructions (engine stub: simulated clock).
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's MonoBehaviour, this one has no StopAllCoroutines or InvokeRepeating.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Awaken() => Simulation.Call(this, "Awake");

        public static void print(object message) => Debug.Log(message);

        // Runs the routine up to its first yield at once; the frame step resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Simulation.coroutines.Add(c);
            Simulation.Advance(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => Simulation.coroutines.FindAll(c => c.owner == this && c.routine == routine).ForEach(Simulation.Stop);

        public void StopCoroutine(Coroutine routine) => Simulation.coroutines.FindAll(c => c == routine).ForEach(Simulation.Stop);

        public void Invoke(string methodName, float time) => Simulation.invokes.Add(new Simulation.Timer { target = this, method = methodName, due = Simulation.now + time });

        public void CancelInvoke(string methodName) => Simulation.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal double resumeAt;
        internal int yieldFrame;
        internal bool done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Keeps a coroutine waiting while keepWaiting is true (checked once a frame).
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }
}
