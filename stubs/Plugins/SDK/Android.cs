// Stand-in for the Android side reached through AndroidJava: the Algor ad SDK, the Unity activity, the sound pool plug-in.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player {
    public class UnityPlayer {
        /// <summary>
        /// This stub holds a bare object, whereas Unity's UnityPlayer.currentActivity is the
        /// running Android activity.
        /// </summary>
        public static readonly object currentActivity = new object();
    }
}

namespace com.algor.sdk {
    public class AlgorSdk {
        static readonly HashSet<string> prepared = new HashSet<string>();

        public static string GetSdkVersion() {
            return "1.0";
        }

        public static void Init(object activity, string appId, string appKey) {
            Debug.Log("AlgorSdk: Init " + appId);
        }

        public static void PrepareAD(object activity, string pid) {
            prepared.Add(pid);
        }

        public static bool HasPreparedAD(object activity, string pid) {
            return prepared.Contains(pid);
        }

        public static bool ShowInterstitialAD(object activity, string pid) {
            return ShowInterstitialAD(activity, pid, 0);
        }

        public static bool ShowInterstitialAD(object activity, string pid, int style) {
            if (!prepared.Remove(pid)) {
                return false;
            }
            Debug.Log("AlgorSdk: interstitial shown " + pid + " style " + style);
            return true;
        }

        public static IconAD getPreparedIconAD(object activity, string pid) {
            return prepared.Remove(pid) ? new IconAD(pid) : null;
        }
    }

    public class IconAD {
        static int count;
        readonly string cid;

        public IconAD(string pid) {
            cid = pid + "-" + ++count;
        }

        public string getCID() {
            return cid;
        }

        public string getTitle() {
            return "Algor ad " + cid;
        }

        public string getCTAText() {
            return "Install";
        }

        public string getVideoLocalPath() {
            return "algor_" + cid + ".mp4";
        }

        public void onClick(object activity) {
            Debug.Log("AlgorSdk: icon ad clicked " + cid);
        }

        public void onInstall(object activity) {
            Debug.Log("AlgorSdk: icon ad install " + cid);
        }

        public void onImpression(object activity) {
            Debug.Log("AlgorSdk: icon ad shown " + cid);
        }
    }
}

namespace com.garrabex.unityplugin {
    public class CKSoundManager {
        readonly Dictionary<int, string> sounds = new Dictionary<int, string>();
        int lastId;

        public CKSoundManager(int maxStreams, object activity) {
        }

        public int loadSound(string name) {
            sounds[++lastId] = name;
            Debug.Log("CKSoundManager: loaded " + name + " as " + lastId);
            return lastId;
        }

        public void playSound(int soundId, float volume) {
            Debug.Log("CKSoundManager: play " + sounds[soundId] + " volume " + volume);
        }

        public void unloadSound(int soundId) {
            sounds.Remove(soundId);
            Debug.Log("CKSoundManager: unloaded " + soundId);
        }
    }
}
