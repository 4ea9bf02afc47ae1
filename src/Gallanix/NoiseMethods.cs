using UnityEngine;
using static UnityEngine.Mathf;

namespace Gallanix
{
    /// <summary>
    /// Returns a noise sample for a point at the given frequency.
    /// </summary>
    public delegate float NoiseMethod(Vector3 point, float frequency);

    public enum NoiseMethodType
    {
        /// <summary>
        /// Values are at discrete intervals.
        /// </summary>
        Value,
        /// <summary>
        /// Smooth interpolation.
        /// </summary>
        Perlin,
        /// <summary>
        /// All random values
        /// </summary>
        White
    }
}
