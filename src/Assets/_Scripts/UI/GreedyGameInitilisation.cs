using UnityEngine;

public class GreedyGameInitilisation : MonoBehaviour
{
    void Awake(){

        #if GreedyGame
        GreedyGame.Runtime.GreedyGameAgent.registerSDK();
        #endif
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
