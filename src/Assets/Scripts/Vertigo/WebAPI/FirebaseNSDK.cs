/*
 * Fetches a messaging token string from a static method of a nested Java class via Unity's Android
 * bridge, logs it and returns it.
 */
using UnityEngine;
using SydaTec;

namespace SydaTec
{
    public static class FirebaseNSDK
    {
        public static string getFCMTokenId()
        {
            AndroidJavaClass jc = new AndroidJavaClass("in.co.cc.nsdk.NAZARASDK" + "$FirebaseNSDK");
            string tokenId = jc.CallStatic<string>("getFCMTokenId");
            Debug.Log("FCM token ID is :: " + tokenId);
            return tokenId;
        }
    }
}
