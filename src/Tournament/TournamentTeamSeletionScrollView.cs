/*
 * Fills a horizontal grid with team items cloned from a template. InitializeList(count) resets the
 * config's user team and team list, then builds count items. Item i takes its team name from the
 * active Tournament's tournamentTeams[i], gets that team's flag and adds the matching team to the
 * config. The other overloads only make placeholder items named by position. The content width
 * follows the child count, and AddNewElement scrolls back to the start over 0.2 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TournamentTeamSeletionScrollView : MonoBehaviour {
	public static TournamentTeamSeletionScrollView instance;
	public int noOfItems;
	public GameObject  item;
	public GridLayoutGroup gridLayout;
	public RectTransform scrollContent;
	public ScrollRect scrollRect;
	private Vector2 scrollStartSize;

	Tournament tempTournament;
	Image tempTeamImage;

	void OnEnable()
	{
	}

	// Use this for initialization
	void Awake () {
		instance = this;
	}



	public void ClearOldElement()
	{
		for(int i = 0; i < gridLayout.transform.childCount; i++)
		{
			Destroy(gridLayout.transform.GetChild(i).gameObject);
		}
	}

	public void SetContentHeight()
	{
		// Width is the cells plus the gaps minus 180. Example: 5 children with cell width 100 and
		// spacing 10 give 500 + 40 - 180 = 360. Height is fixed at 200.
		float elementHeight = (gridLayout.transform.childCount * gridLayout.cellSize.x) + ((gridLayout.transform.childCount - 1 ) * gridLayout.spacing.x)-180;
		scrollContent.sizeDelta = new Vector2(elementHeight,200);
	}

	void InitializeList()
	{
		ClearOldElement();
		for(int i = 0; i < noOfItems ; i++)
		{
			InitializeNewItem( "" + (i+1));
		}
		SetContentHeight();
	}

	public void InitializeList(int count)
	{
		// userTeam stays null unless an item named "IND" is created.
		TournamentManager.instance.currentTournamentConfig.userTeam = null;
		TournamentManager.instance.currentTournamentConfig.tournamentTeams.Clear ();
		ClearOldElement();
		for(int i = 0; i < count; i++)
		{
			InitializeNewItem( "" +(i+1),i);
		}
		SetContentHeight();
	}

	void InitializeNewItem(string name,int index)
	{
		GameObject temp = Instantiate(item);
		temp.name = name;
		temp.transform.parent = gridLayout.transform;
		temp.transform.localScale = Vector3.one;
		temp.SetActive (true);
		tempTeamImage = temp.GetComponent<Image> ();
			temp.name= Tournament.instance.tournamentTeams[index].teamName;
			// The flag comes from the last allTeams entry with this short name.
			for(int i=0;i<AllTeamData.atd.allTeams.Length;i++){
						if(AllTeamData.atd.allTeams[i].teamName==temp.name)
						{
							tempTeamImage.sprite=AllTeamData.atd.allTeams[i].flag;
						}
					}
		// Overwritten for each item, so after the loop it holds the last item's name.
		TournamentTeamView.instance.teamName = temp.name;
		for(int i=0;i< AllTeamData.atd.allTeams.Length;i++)
		{
			if(AllTeamData.atd.allTeams[i].teamName == "IND" && temp.name == "IND")
			{
				TournamentManager.instance.currentTournamentConfig.userTeam = AllTeamData.atd.allTeams[i];
			}
			if(AllTeamData.atd.allTeams[i].teamName == temp.name)
			{
				TournamentManager.instance.currentTournamentConfig.tournamentTeams.Add(AllTeamData.atd.allTeams[i]);
			}
		}
		if (Tournament.instance.isTournamentActive)
			Tournament.instance.refresh ();
	}

	void InitializeNewItem(string name)
	{
		GameObject temp = Instantiate(item);
		temp.name = name;
		temp.transform.parent = gridLayout.transform;
		temp.transform.localScale = Vector3.one;
		temp.SetActive (true);
	}

	IEnumerator MoveTowardsTarget(float time, float from, float target)
	{
		float i = 0.0f;
		// rate is the fraction covered per second, so with time 0.2 the position reaches target
		// after about 0.2 seconds. Lerp clamps i once it passes 1.
		float rate = 1.0f / time;
		while (i < 1.0f)
		{
			i += rate * Time.deltaTime;
			scrollRect.horizontalNormalizedPosition = Mathf.Lerp(from, target, i);
			yield return 0;
		}
	}
	
	public void AddNewElement()
	{
		InitializeNewItem( "" +(gridLayout.transform.childCount+1));
		SetContentHeight();
		StartCoroutine(MoveTowardsTarget(0.2f,scrollRect.horizontalNormalizedPosition,0.0f));
	}
}
