/*
 * Shows the current tournament's name and its image, loaded once in Start from Resources under
 * "Tournament/" by imageName.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class TournamentPreResultScreen : MonoBehaviour
{
	public Image tournamentImage;
	public Text tournamentName;
	// Use this for initialization
	void Start ()
	{
		tournamentName.text = TournamentManager.instance.currentTournamentConfig.name;
		tournamentImage.sprite = Resources.Load<Sprite> ("Tournament/" + TournamentManager.instance.currentTournamentConfig.imageName);
	}
}
