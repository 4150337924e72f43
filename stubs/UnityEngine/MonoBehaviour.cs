// Stand-in for Unity's MonoBehaviour and its coroutines (Coroutine, WaitForSeconds, WaitUntil).
// The frame loop that drives them is in Host.cs.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Holds the life-cycle flags and coroutine records that Host's frame loop reads and updates;
    /// StartCoroutine runs a routine up to its first yield at once, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        internal override void EnabledChanged()
        {
            if (enabled) Host.Wake(gameObject);
            else Host.Sleep(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = this };
            Host.coroutines.Add(c);
            Host.Advance(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.routine == routine) c.done = true;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitFor;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
