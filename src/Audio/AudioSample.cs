using System.Collections.Generic;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// A set of clips played together when an event picks this sample.
    /// </summary>
    public class AudioSample : ScriptableObject
    {
        public List<AudioSampleClip> Clips = new List<AudioSampleClip>();
    }
}
