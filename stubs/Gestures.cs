// Stand-in for TouchScript's gestures (TouchScript.Gestures); not the real TouchScript. No touches are read:
// the host raises the gestures' state changes and events.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        public Gesture.GestureState State { get; }
        public Gesture.GestureState PreviousState { get; }
        public GestureStateChangeEventArgs(Gesture.GestureState state, Gesture.GestureState previousState) { State = state; PreviousState = previousState; }
    }

    public class Gesture : MonoBehaviour
    {
        public enum GestureState { Possible, Began, Changed, Ended, Cancelled, Failed, Recognized = Ended }

        public GestureState State { get; private set; }
        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        public void SetState(GestureState state)
        {
            GestureState previous = State;
            State = state;
            Raise(() => StateChanged?.Invoke(this, new GestureStateChangeEventArgs(state, previous)));
            OnStateSet(state);
        }

        internal virtual void OnStateSet(GestureState state) { }
        internal static void Raise(Action raise) => Engine.Run(raise);
    }

    public class TapGesture : Gesture
    {
        public event EventHandler<EventArgs> Tapped;
        public void Tap() => Raise(() => Tapped?.Invoke(this, EventArgs.Empty));
    }

    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;
        public void Press() => Raise(() => Pressed?.Invoke(this, EventArgs.Empty));
    }

    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;
        public void Release() => Raise(() => Released?.Invoke(this, EventArgs.Empty));
    }

    public class LongPressGesture : Gesture
    {
        public event EventHandler<EventArgs> LongPressed;
        public void LongPress() => Raise(() => LongPressed?.Invoke(this, EventArgs.Empty));
    }

    public class TransformGesture : Gesture
    {
        public Vector3 DeltaPosition { get; private set; }
        public Vector2 ScreenPosition { get; private set; }
        public event EventHandler<EventArgs> TransformStarted, TransformCompleted;

        /// <summary>
        /// Move always reports Changed and never Began, so TransformStarted fires only if
        /// SetState(Began) is called first; TouchScript moves the gesture to Began itself when
        /// touches start moving.
        /// </summary>
        public void Move(Vector3 delta)
        {
            DeltaPosition = delta;
            ScreenPosition += (Vector2)delta;
            SetState(GestureState.Changed);
        }

        internal override void OnStateSet(GestureState state)
        {
            if (state == GestureState.Began) Raise(() => TransformStarted?.Invoke(this, EventArgs.Empty));
            if (state == GestureState.Ended) Raise(() => TransformCompleted?.Invoke(this, EventArgs.Empty));
        }
    }
}
