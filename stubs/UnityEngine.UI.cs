// Stand-in for Unity's UI components (part of the Unity engine, not rebuilt): only the members src/ uses.
using System;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Text : Component
    {
        public string text = "";
    }
}
