/*
 * Animates one axis of a display object by adding a uTween component to the object's game object.
 * Launch reads the axis and the args value; MoveFrom and MoveTo then set from and to around the
 * object's current position. Each frame, Update adds deltaTime, sets the position on the eased
 * curve and, once progress reaches 1, removes the component and sends the completion message.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Welrotec.Core.Display
{
    /// <summary>
    /// Moves a display object's x or y from or to a value over the engine's time, eased by the
    /// object's own easing, then sends oncomplete with oncompleteparams to oncompletetarget.
    /// </summary>
    public class uTween : MonoBehaviour
    {
        private DisplayObject target;
        private Hashtable args;
        private bool alongX;
        private float from, to, elapsed;

        public static Hashtable Hash(params object[] args)
        {
            return iTween.Hash(args);
        }

        public static void MoveFrom(DisplayObject target, Hashtable args)
        {
            uTween tween = Launch(target, args);
            tween.to = tween.Position;
            tween.Position = tween.from;
        }

        public static void MoveTo(DisplayObject target, Hashtable args)
        {
            uTween tween = Launch(target, args);
            tween.to = tween.from;
            tween.from = tween.Position;
        }

        private static uTween Launch(DisplayObject target, Hashtable args)
        {
            uTween tween = target.gameObject.AddComponent<uTween>();
            tween.target = target;
            tween.args = args;
            // When args hold both x and y, x wins; when they hold neither, args["y"] is null,
            // which Convert.ToSingle turns into 0.
            tween.alongX = args.ContainsKey("x");
            tween.from = Convert.ToSingle(args[tween.alongX ? "x" : "y"]);
            return tween;
        }

        private float Position
        {
            get { return alongX ? target.x : target.y; }
            set { if (alongX) target.x = value; else target.y = value; }
        }

        private float Get(string key)
        {
            return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
        }

        private void Update()
        {
            elapsed += Time.deltaTime;
            // A missing or non-positive time ends the tween on its first frame. Before the delay
            // has passed, the negative ratio clamps to 0. With time 2, delay 0.5 and elapsed 1.5,
            // progress is (1.5 - 0.5) / 2 = 0.5.
            float time = Get("time"), progress = Mathf.Clamp01(time <= 0 ? 1 : (elapsed - Get("delay")) / time);
            IEaseTween ease = target as IEaseTween;
            // The last frame writes to exactly, not the eased value, so the object lands on the
            // target even if the curve is off.
            Position = progress >= 1 ? to : ease != null ? ease.ApplyEasing(from, to, progress) : from + (to - from) * progress;
            if (progress < 1) return;
            Destroy(this);
            // A missing oncomplete key reads as null from the Hashtable, so no message is sent. An
            // oncompletetarget that is not a GameObject falls back to the tween's own object.
            if (args["oncomplete"] is string message)
                ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message, args["oncompleteparams"]);
        }
    }
}
