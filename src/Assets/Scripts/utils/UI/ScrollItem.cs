/*
 * Scroll list entry that labels itself with its GameObject name on Start and can destroy itself
 * immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItem : MonoBehaviour
{
    public Text indexText;
    public TournamentScrollView dynamicScrollView;

    void Start()
    {
        indexText.text = transform.name;
    }

    public void OnRemoveMe()
    {
        DestroyImmediate(gameObject);
    }
}
