/*
 * Java callback interfaces bridged into C#: each class passes a fully qualified Java interface
 * name to AndroidJavaProxy, so an instance can be handed to Java code that expects that interface.
 * When the Java side calls an interface method, Unity finds the C# method with the same name and
 * matching parameters on the proxy and invokes it. Every handler here only writes its arguments to
 * the Unity log, so none of them changes game state, and the classes share no state with each
 * other.
 */
using UnityEngine;

namespace SydaTec
{
    public class TerminateObserver : AndroidJavaProxy
    {
        /// <summary>
        /// The base string must name the Java interface exactly, package included, since that is
        /// the type Java sees this proxy as.
        /// </summary>
        public TerminateObserver() : base("in.co.cc.nsdk.network.observers.TerminateObserver")
        {
            Debug.Log("TerminateObserver constructor");
        }

        /// <summary>
        /// Name and parameters must match the Java interface method, because calls are dispatched
        /// by method name and arguments; the Java boolean and String arrive as bool and string.
        /// </summary>
        public void onTerminated(bool success, string message)
        {
            Debug.Log("onTerminated success:" + success + " message:" + message);
        }

    }
    public class WebViewListener : AndroidJavaProxy
    {
        public WebViewListener() : base("in.co.cc.nsdk.reward.WebViewListener")
        {
            Debug.Log("WebViewListener");
        }

        /// <summary>
        /// Takes three arguments; the point total arrives as a string, not a number, and is only
        /// logged.
        /// </summary>
        public void onWebViewClosed(bool success, string result, string userTotalPoints)
        {
            Debug.Log("onWebViewClosed Succces: " + success+"result:"+result +" UserTotalPoints"+userTotalPoints);
        }
    }
    public class UpdateUserProfileObserver : AndroidJavaProxy
    {
        public UpdateUserProfileObserver() : base("in.co.cc.nsdk.network.observers.UpdateUserProfileObserver")
        {
            Debug.Log("UpdateUserProfileObserver constructor");
        }

        public void onUserUpdated(bool success, string message)
        {
          Debug.Log("onUserUpdated success:" + success + " message:" + message);
        }
    }
    public class UserProfileObserver : AndroidJavaProxy
    {
        public UserProfileObserver() : base("in.co.cc.nsdk.network.observers.UserProfileObserver")
        {
            Debug.Log("UserProfileObserver");
        }

        public void onUserFetched(bool success, string error)
        {
            Debug.Log("onUserFetched callback Called " + success + "error:" + error);

        }
    }
    public class UserLeaderBoardObserver : AndroidJavaProxy
    {
        public UserLeaderBoardObserver() : base("in.co.cc.nsdk.network.observers.UserLeaderBoardObserver")
        {
            Debug.Log("UserLeaderBoardObserver constructor");
        }

        public void onUserLeaderBoardFetched(bool success, string message)
        {
            Debug.Log("UserLeaderBoardObserver success:" + success + " message:" + message);
        }
    }

    public class PostNotificationObserver : AndroidJavaProxy
    {
        public PostNotificationObserver() : base("in.co.cc.nsdk.network.observers.PostNotificationObserver")
        {
            Debug.Log("PostNotificationObserver constructor");
        }

        public void onNotificationPushed(bool success, string message)
        {
             Debug.Log("onNotificationPushed success:" + success + " message:" + message);
        }

    }
    public class ScorePostObserver : AndroidJavaProxy
    {
        /// <summary>
        /// Unlike the other proxies, this one binds an interface from another Java package and
        /// reports the outcome through separate success and failure methods instead of a bool.
        /// </summary>
        public ScorePostObserver() : base("com.beltarix.rewardsmodule.ScorePostObserver")
        {
            Debug.Log("ScorePostObserver constructor");
        }

        public void onSuccess()
        {
            Debug.Log("ScorePostObserver:::onSuccess()");
        }

        public void onFailure(string error_message)
        {
             Debug.Log("onFailure " + error_message);
        }
    }

    public class UnlockObserver : AndroidJavaProxy
    {
        public UnlockObserver() : base("in.co.cc.nsdk.network.observers.achievemnts.UnlockObserver")
        {
            Debug.Log("UnlockObserver constructor");
        }

        /// <summary>
        /// The middle argument arrives as an AndroidJavaObject wrapping a Java object; only success
        /// and response are logged.
        /// </summary>
        public void onUnlocked(bool success, AndroidJavaObject a, string response)
        {
        Debug.Log("onUnlocked success:" +success + " response:" + response);
        }
    }

    public class UploadPhoneContactsObserver : AndroidJavaProxy
    {
        public UploadPhoneContactsObserver() : base("in.co.cc.nsdk.network.observers.UploadPhoneContactsObserver")
        {
            Debug.Log("UploadPhoneContactsObserver constructor");
        }

        public void onPhoneContactsUploaded(bool success, string message)
        {
           Debug.Log("onPhoneContactsUploaded success:" + success + " message:" + message);
        }
    }

    public class SeventyNineCallback : AndroidJavaProxy
    {
        /// <summary>
        /// Each ad event arrives as its own argument-free method, and every handler only logs its
        /// event name.
        /// </summary>
        public SeventyNineCallback() : base("in.co.cc.nsdk.ad.seventynine.SeventyNineCallback")
        {
            Debug.Log("SeventyNineCallback constructor");
        }


        public void onAdStarted()
        {
            Debug.Log("onAdStarted");
        }
        /// <summary>
        /// The Java side calls the 25, 50 and 75 handlers by name, so renaming any of them leaves
        /// that event without a handler.
        /// </summary>
        public void onVideoView25()
        {
            Debug.Log("onVideoView25 ");
        }

        public void onVideoView50()
        {
            Debug.Log("onVideoView50");
        }
        public void onVideoView75()
        {
            Debug.Log("oonVideoView75");
        }
        public void onAdFinished()
        {
            Debug.Log("onAdFinished");
        }

        public void onClosed()
        {
            Debug.Log("onClosed");
        }

        public void onAdClicked()
        {
            Debug.Log("onAdClicked");
        }
        public void onSkipEnabled()
        {
            Debug.Log("onSkipEnabled");
        }
        public void onErrorReceived()
        {
            Debug.Log("onErrorReceived");
        }
    }

    public class UpdateAppObserver : AndroidJavaProxy
    {
        public UpdateAppObserver() : base("in.co.cc.nsdk.network.observers.UpdateAppObserver")
        {
            Debug.Log("UpdateAppObserver constructor");
        }

        /// <summary>
        /// Same bool-and-message pattern as the other network observers; the message is only
        /// logged.
        /// </summary>
        public void onAppUpdated(bool success, string message)
        {
           Debug.Log("onAppUpdated success:" + success + " message:" + message);
        }
    }
}
