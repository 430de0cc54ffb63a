/*
 * Shows one in-app notification banner at a time and queues any that arrive while one is visible.
 * A message slides in through the animator, stays for twelve seconds or until dismissed, then
 * slides out, and the first queued message follows one second later with the dismiss button
 * enabled. The queue lives in MpInAppNotification.instance.inAppMessages, so that object must
 * exist before a second message arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class NotificationMessage : MonoBehaviour
{
    public Animator animator;
    /// <summary>
    /// Static handle other scripts use to reach the banner; it is set by the first instance to
    /// wake.
    /// </summary>
    public static NotificationMessage nm;
    public Text messageText;

    public GameObject dismissBtn;
    public List<string> cachedMessage;

    Coroutine startCoroutine, cachedCoroutine;

    InAppNotifyMessages serverMessages;

    bool messageShowing;


    public void Awake()
    {

        if (nm != null) //checks if there is another instance of this script
        {
            if (nm != this)
            {
                // A second copy destroys only this component, not its GameObject, so nm keeps
                // pointing at the first instance.
                DestroyImmediate(this);
            }
        }
        else
        {
            nm = this;

            animator = GetComponentInChildren<Animator>();
            messageText = GetComponentInChildren<Text>();

        }
    }

    public void ComeAndShow(string message)
    {
        if (messageShowing)
        {
            // While busy, the message goes into both lists, but only inAppMessages is drained when
            // the banner hides.
            cachedMessage.Add(message);
            MpInAppNotification.instance.inAppMessages.Add(message);
            Debug.Log("Dont Show Notification Message, if a message is already is visible");
            return;
        }
        messageShowing = true;

        messageText.text = message;
        animator.SetTrigger(AnHash.Comming);
        // The handle is kept so dismissNotification can cancel this timer before it fires.
        startCoroutine = StartCoroutine(Going());
    }

    public void ComeAndShow(string message, bool showDismissBtn)
    {
        // The dismiss button is set before the busy check, so it changes on the visible banner
        // even when this message is only queued.
        if (showDismissBtn)
            dismissBtn.SetActive(true);
        else
            dismissBtn.SetActive(false);

        if (messageShowing)
        {
            cachedMessage.Add(message);
            MpInAppNotification.instance.inAppMessages.Add(message);
            Debug.Log("Dont Show Notification Message, if a message is already is visible");
            return;
        }
        messageShowing = true;

        messageText.text = message;
        animator.SetTrigger(AnHash.Comming);
        startCoroutine = StartCoroutine(Going());
    }

    IEnumerator Going()
    {
        // Example timeline: a message shown at 0 s starts hiding at 12 s, and the next queued one
        // appears at 13 s after Coming's one-second wait.
        yield return new WaitForSeconds(12);
        animator.SetTrigger(AnHash.Going);

        messageShowing = false;

        if (MpInAppNotification.instance.inAppMessages.Count > 0)
        {
            // The loop breaks after its first pass, so only entry 0 is taken; later entries wait
            // for the next hide.
            for (int i = 0; i < MpInAppNotification.instance.inAppMessages.Count; i++)
            {
                cachedCoroutine = StartCoroutine(Coming(MpInAppNotification.instance.inAppMessages[i]));
                MpInAppNotification.instance.inAppMessages.Remove(MpInAppNotification.instance.inAppMessages[i]);
                break;
            }
        }

    }

    public void dismissNotification()
    {
        Debug.Log("Dismiss Notification ::: ");
        // Without stopping it, the old timer would later hide whatever banner is then showing and
        // dequeue another message.
        StopCoroutine(startCoroutine);
        animator.SetTrigger(AnHash.Going);
        messageShowing = false;

        if (MpInAppNotification.instance.inAppMessages.Count > 0)
        {
            for (int i = 0; i < MpInAppNotification.instance.inAppMessages.Count; i++)
            {
                cachedCoroutine = StartCoroutine(Coming(MpInAppNotification.instance.inAppMessages[i]));
                MpInAppNotification.instance.inAppMessages.Remove(MpInAppNotification.instance.inAppMessages[i]);
                break;
            }
        }
    }

    IEnumerator Coming(string msg)
    {
        // Waits one second after the hide trigger, then shows the next message, always with the
        // dismiss button.
        yield return new WaitForSeconds(1);
        ComeAndShow(msg, true);
    }
}
