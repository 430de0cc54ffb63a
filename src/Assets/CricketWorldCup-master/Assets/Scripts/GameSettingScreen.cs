using System;
using UnityEngine;

//The match settings screen: the overs, difficulty and mode that the chosen game mode offers, chosen on button rows
public class GameSettingScreen : MonoBehaviour
{
	public static GameSettingScreen instance;
	public HorizontalButtonsLayout overLayout;
	public HorizontalButtonsLayout difficultyLayout;
	public HorizontalButtonsLayout modeLayout;

	void Awake ()
	{
		instance = this;
	}

	public void generateView ()
	{
		GameMode gameMode = Match.mmd.gameMode;
		overLayout.setLayout (gameMode.allowedOvers.Length, selectOvers);
		for (int i = 0; i < gameMode.allowedOvers.Length; i++)
			overLayout.setText (i, gameMode.allowedOvers [i].ToString ());
		difficultyLayout.setLayout (LoadGameMenu.instance.diffModes.Length, selectDifficulty);
		for (int i = 0; i < LoadGameMenu.instance.diffModes.Length; i++)
			difficultyLayout.setText (i, LoadGameMenu.instance.diffModes [i]);
		modeLayout.setLayout (gameMode.allowedModes.Length, selectMode);
		for (int i = 0; i < gameMode.allowedModes.Length; i++)
			modeLayout.setText (i, GameMode.modeToString (gameMode.allowedModes [i]));

		int overIndex = Array.IndexOf (gameMode.allowedOvers, LoadGameMenu.overNo_);
		if (overIndex >= 0)
			overLayout.ButtonClick (overIndex);
		difficultyLayout.ButtonClick (LoadGameMenu.diffMode_);
		modeLayout.ButtonClick (LoadGameMenu.gameMode_);
	}

	void selectOvers (int index)
	{
		LoadGameMenu.overNo_ = Match.mmd.gameMode.allowedOvers [index];
		LoadGameMenu.instance.overLimitOfBowler = Match.mmd.gameMode.maxOversPerBowler [index];
	}

	void selectDifficulty (int index)
	{
		LoadGameMenu.diffMode_ = index;
	}

	void selectMode (int index)
	{
		LoadGameMenu.gameMode_ = index;
		Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes [index];
	}
}
