/*
 * Holds two inspector flags, Switch_To_MEC and IsPreCompiling, and exposes them through a static
 * instance that Awake assigns.
 */
using UnityEngine;

public class SwitchingCoroutine : MonoBehaviour
{

    public static SwitchingCoroutine instance;

    [Header ("Coroutines")]
    public bool Switch_To_MEC;

    [Header("PreCompilation")]
    public bool IsPreCompiling;


    void Awake()
    {
        instance = this;
    }




}
