using UnityEngine;
using UnityEngine.UI;

//One live series card: shows the series and, when clicked, opens its matches
public class LiveModeEventItem : MonoBehaviour
{
	public Text seriesNameText;
	public Text seriesDatesText;
	public Button btn;
	private int seriesIndex;

	void Start ()
	{
		btn.onClick.AddListener (onClickSeries);
	}

	public void setData (int index)
	{
		seriesIndex = index;
		LiveEventInfo series = LiveSeriesData.instance.allLiveEventInfo [index];
		seriesNameText.text = series.name1 + " " + series.name2 + " " + series.name3;
		seriesDatesText.text = series.StartDate.ToString ("dd MMM") + " - " + series.EndDate.ToString ("dd MMM yyyy");
	}

	public void onClickSeries ()
	{
		LiveEventsUI.instance.currentActiveSeries = seriesIndex;
		LiveEventsUI.instance.eventSeriesPanel.SetActive (false);
		LiveEventsUI.instance.matchesPanel.SetActive (true);
		LiveEventsUI.instance.refreshUI (seriesIndex);
	}
}
