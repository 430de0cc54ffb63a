using UnityEngine;

/// <summary>
/// Only registers itself as the static instance; Start and Update are empty.
/// </summary>
public class CommentaryBox : MonoBehaviour
{
    public static CommentaryBox instance;
    // Use this for initialization
    private void Awake() {
        instance=this;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
