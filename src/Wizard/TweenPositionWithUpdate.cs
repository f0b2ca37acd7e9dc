/*
 * Moves a GameObject's position like TweenPosition while also passing the tween factor to a
 * caller-supplied callback on every update. Both Begin overloads start from the current position;
 * a duration of zero or less samples the end at once and disables the tween, and the callback is
 * assigned only after that sample.
 */
using System;
using UnityEngine;
using Cute;

namespace Wizard
{
    public class TweenPositionWithUpdate : TweenPosition
    {
        private Action<float> _onUpdate;

        public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, System.Action<float> onUpdate)
        {
            TweenPositionWithUpdate comp = UITweener.Begin<TweenPositionWithUpdate>(go, duration);
            comp.from = comp.value;
            comp.to = pos;

            if (duration <= 0f)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
	        comp._onUpdate = onUpdate;

	        return comp;
        }

        public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace, System.Action<float> onUpdate)
        {
            TweenPositionWithUpdate comp = UITweener.Begin<TweenPositionWithUpdate>(go, duration);
            comp.worldSpace = worldSpace;
            comp.from = comp.value;
            comp.to = pos;
            if (duration <= 0f)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
	        comp._onUpdate = onUpdate;

	        return comp;
        }

        /// <summary>
        /// Tween the value.
        /// </summary>

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // Linear interpolation: from (0,0,0) to (10,0,0) at factor 0.25 gives (2.5,0,0); the
            // same factor then goes to the callback.
            value = from * (1f - factor) + to * factor;
            _onUpdate.Call(factor);
        }
    }
}
