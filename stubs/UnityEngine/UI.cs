// Stand-in for Unity's UI text and for the Kino glitch image effects: plain components that hold
// the values the scripts set. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(0.2f, 0.2f, 0.2f);
    }
}

namespace Kino
{
    public class DigitalGlitch : UnityEngine.MonoBehaviour
    {
        public float intensity;
    }

    public class AnalogGlitch : UnityEngine.MonoBehaviour
    {
        public float verticalJump;
        public float horizontalShake;
        public float colorDrift;
    }
}
