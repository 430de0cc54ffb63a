using System.Collections.Generic;
using UnityEngine;

// Messages the server pushes (challenge received, accepted, ...): shown at once when the notification bar is there,
// otherwise kept until a screen shows them.
public class MpInAppNotification : MonoBehaviour
{
    public static MpInAppNotification instance;
    public List<string> inAppMessages = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public void showMessages(string message)
    {
        if (NotificationMessage.nm != null)
        {
            NotificationMessage.nm.ComeAndShow(message, true);
        }
        else
        {
            inAppMessages.Add(message);
        }
    }
}
