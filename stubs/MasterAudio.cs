// Stand-in for MasterAudio (DarkTonic.MasterAudio): a played sound is one Debug.Log line.
using UnityEngine;

namespace DarkTonic.MasterAudio {
    public static class MasterAudio {
        public static void PlaySound(string name) {
            Debug.Log("sound: " + name);
        }
    }
}
