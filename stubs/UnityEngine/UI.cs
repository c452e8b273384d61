// Stand-in for the Unity engine's UI (not Unity's code): the controls and texts the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> calls = new List<Action>();

        public void AddListener(Action call)
        {
            calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        public void Invoke()
        {
            foreach (Action call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T>
    {
        private readonly List<Action<T>> calls = new List<Action<T>>();

        public void AddListener(Action<T> call)
        {
            calls.Add(call);
        }

        public void Invoke(T value)
        {
            foreach (Action<T> call in calls.ToArray())
            {
                call(value);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Button : Component
    {
        public bool interactable = true;

        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Component
    {
        public bool isOn;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();
    }
}
