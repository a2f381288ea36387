// Plain stand-ins for Unity's rendering, animation, particle and UI components: they keep the values
// the scripts set, and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Blank art.</summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        public string sortingLayerName;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class ParticleSystem : Component
    {
        float rate;

        public EmissionModule emission => new EmissionModule { system = this };

        /// <summary>Setting the rate on a copy of the module sets the system's rate.</summary>
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public float rateOverTime { get => system.rate; set => system.rate = value; }
        }
    }

    public class AnimationCurve
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount;
    }
}
