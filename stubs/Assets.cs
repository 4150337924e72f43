// Stand-ins for the asset-store code that the scripts call: LeanTween and iTween (tweens that
// move or scale an object over game time), SWS.splineMove (waypoint mover), and state-only parts of
// the character and vehicle assets (Invector, RCC, controlHub, Standard Assets' AutoMoveAndRotate).
using System;
using UnityEngine;

public class LTDescr
{
    Action onComplete;

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }

    /// <summary>Moves (or scales) the object frame by frame over that many seconds of game time.</summary>
    internal static LTDescr Run(GameObject target, bool scale, Vector3 to, float seconds)
    {
        var tween = new LTDescr();
        Transform t = target.transform;
        Vector3 from = scale ? t.localScale : t.position;
        float elapsed = 0;
        Host.tickers.Add(() =>
        {
            if (!target) return false;
            elapsed += Time.deltaTime;
            bool done = elapsed >= seconds - 1e-5f;
            Vector3 v = done ? to : Vector3.Lerp(from, to, elapsed / seconds);
            if (scale) t.localScale = v; else t.position = v;
            if (!done) return true;
            try { tween.onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            return false;
        });
        return tween;
    }
}

public static class LeanTween
{
    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return LTDescr.Run(gameObject, false, to, time); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return LTDescr.Run(gameObject, true, to, time); }
}

public static class iTween
{
    public static void MoveTo(GameObject target, Vector3 position, float time) { LTDescr.Run(target, false, position, time); }
}

namespace SWS
{
    /// <summary>Moves its object along the waypoints, round and round, at speed units a second.</summary>
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
        public float speed = 5;
        int next;
        bool paused;
        double resumeAt;

        void Update()
        {
            if (paused && (resumeAt == 0 || Host.time < resumeAt)) return;
            paused = false;
            if (waypoints.Length == 0) return;
            Vector3 target = waypoints[next].position;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if ((transform.position - target).magnitude < 1e-4f) next = (next + 1) % waypoints.Length;
        }

        /// <summary>Stops for that many seconds, or until Resume when it is 0.</summary>
        public void Pause(float seconds = 0)
        {
            paused = true;
            resumeAt = seconds > 0 ? Host.time + seconds : 0;
        }

        public void Resume() { paused = false; }
    }
}

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour { }
}

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour { }
}

public class InvectorJoystick : MonoBehaviour
{
    public bool stopMovement;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
}

public class controlHub : MonoBehaviour
{
    public float Vertical;
    public float Horizontal;
    public bool rearBrakeOn;
    public bool inStunt;
    public bool crashed;
}
