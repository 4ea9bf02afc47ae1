/*
 * Pairs an audio clip with a tag, editable in the inspector.
 */
using UnityEngine;

namespace Gallanix
{
    [System.Serializable]
    public struct FootstepSound
    {
        public AudioClip sound;
        public string targetTag;
    }
}
