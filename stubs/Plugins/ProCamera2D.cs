// Stand-in for the ProCamera2D camera plug-in: shake does nothing, cinematics record that they were called.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        public void Shake(float duration, Vector2 strength, int vibrato = 10, float randomness = 0.1f, float initialAngle = -1f,
            Vector3 rotation = default(Vector3), float smoothness = 0.1f, bool ignoreTimeScale = false) { }
    }

    public class ProCamera2DCinematics : MonoBehaviour
    {
        public bool IsPlaying;
        public void Play() { IsPlaying = true; }
    }
}
