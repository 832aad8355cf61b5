// Stand-in for the Unity engine, not Unity itself: UnityEngine.Audio holds one type, so that a
// script's `using UnityEngine.Audio;` compiles.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
