/*
 * Fetches server switches for the batting controls and caches them in static fields and in
 * Prefences. Initialise must be called first with a MonoBehaviour to run the coroutines, and
 * Prefences does this from Start. On a network error the kill-switch request falls back to the
 * last stored value. When controls are not killed and no control choice was ever stored, it stores
 * normal controls as the default.
 */
using Pathfinding.Serialization.JsonFx;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ServerApi
{
    static bool _KillProControls = false;
    public static bool KillProControls { get { return _KillProControls; } }

    static bool _SelectedProControls = false;
    public static bool SelectedProControls { get { return _SelectedProControls; } }

    static bool isDone_KillProControls = false;
    static bool isDone_SelectedProControls = false;
    static MonoBehaviour mb;

    public static void Initialise(MonoBehaviour mb1)
    {
        mb = mb1;
        getKillProControls(mb);
    }

    public static void getKillProControls(MonoBehaviour mb)
    {
        mb.StartCoroutine(requestKillprocontrols());

    }

    static void getSelectedProControls(MonoBehaviour mb)
    {

        mb.StartCoroutine(requestSelectedProControls());

    }



    public static IEnumerator requestKillprocontrols()
    {
        WWWForm requestData = new WWWForm();
        requestData.AddField("partnerName", "nordaro");

        UnityWebRequest request = UnityWebRequest.Post("http://liveapi.nordaro.example/2.0/Killprocontrols", requestData);
        request.SetRequestHeader("Accept", "application/x-www-form-urlencoded");
        request.uploadHandler.contentType = "application/x-www-form-urlencoded";
        yield return request.Send();
        // On a network error the cached value is used, or false if none was ever stored.
        if (request.isError)
        {

            Debug.Log(request.error);
            _KillProControls = Prefences.p.IsKillProControls(false);
            isDone_KillProControls = true;

        }
        else
        {
            Debug.Log("Form upload complete!" + request.downloadHandler.text.ToString());
            if (null != request.downloadHandler.text)
            {
                // The body must be a JSON object with string values. A missing killProControls
                // key, or a value bool.Parse rejects, throws and ends the coroutine before the
                // flags are set.
                Dictionary<string, string> dict = JsonReader.Deserialize<Dictionary<string, string>>(request.downloadHandler.text);
                bool killProControls = bool.Parse(dict["killProControls"]);

                _KillProControls = killProControls;
                isDone_KillProControls = true;
                Prefences.p.setKillProControls(killProControls);

            }
        }

        if (_KillProControls)
        {

        }
        else
        {
            // Acts only when the key is absent: a first run gets normal controls stored, and an
            // earlier user choice is left untouched.
            if (PlayerPrefs.HasKey("hasNormalBattingControls2"))
            {
                Debug.Log("HasKey - hasNormalBattingControls2 True");
            }
            else
            {
                _SelectedProControls = false;
                isDone_SelectedProControls = true;
                Prefences.p.setAdvanceBattingControls(_SelectedProControls);
            }
        }



    }

    public static IEnumerator requestSelectedProControls()
    {
        WWWForm requestData = new WWWForm();
        requestData.AddField("partnerName", "nordaro");

        UnityWebRequest request = UnityWebRequest.Post("http://liveapi.nordaro.example/1.0/Selectedprocontrols", requestData);
        request.SetRequestHeader("Accept", "application/x-www-form-urlencoded");
        request.uploadHandler.contentType = "application/x-www-form-urlencoded";
        yield return request.Send();
        if (request.isError)
        {

            Debug.Log(request.error);
            // Range(2, 10) yields 2 to 9, and four of those eight are even, so the fallback picks
            // advanced controls about half the time.
            _SelectedProControls = UnityEngine.Random.Range(2, 10) % 2 == 0;
            isDone_SelectedProControls = true;
            Prefences.p.setAdvanceBattingControls(_SelectedProControls);
        }
        else
        {
            Debug.Log("Form upload complete!" + request.downloadHandler.text.ToString());
            if (null != request.downloadHandler.text)
            {
                Dictionary<string, string> dict = JsonReader.Deserialize<Dictionary<string, string>>(request.downloadHandler.text);
                bool selectedProControls = bool.Parse(dict["selectedProControls"]);
                _SelectedProControls = selectedProControls;
                Debug.Log(selectedProControls);
                isDone_SelectedProControls = true;
                // A true value stores advanced controls, through setAdvanceBattingControls.
                Prefences.p.setAdvanceBattingControls(_SelectedProControls);
            }



        }

    }
}
