/*
 * Coordinates every RecordElement in the scene and a gameStateRecorder Animator that records the
 * innings state as an integer parameter. Update records while isRecording, and otherwise plays
 * back while isPlaying. Playback turns elapsed time into a fractional frame index, using the first
 * element as the timing reference, and applies that same index to every element. Starting playback
 * slows the time scale to 0.7 and switches to recordCam; stopping snaps near the clip end,
 * restores the camera and sets the time scale to 0.9. Recording happens only while the replay
 * preference is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecordManager : MonoBehaviour
{
	public static RecordManager Instance;

	public Animator gameStateRecorder;

	public float playBackTime;

	public bool isPlaying;

	public bool isRecording;

	public float clipTime;

	public int frameCount;

	public List<RecordElement> recordElements = new List<RecordElement>();

	public GameObject recordCam;

	public Texture PlayTexture;

	public Texture PauseTexture;

	public Texture REPlayTexture;

	private int frameNumber;

	private int lastFrameNumber;

	private bool isNewFrame;

	private void Start()
	{
		isPlaying = false;
		isRecording = false;
		// frameCount is fixed before initialization, so every element gets a 10000-sample cap.
		frameCount = 10000;
		initialization();
		if (Umpire.ump != null)
		{
			Umpire.ump.animator.gameObject.SetActive(false);
		}
	}

	private void Awake()
	{
		Instance = this;
	}

	public void initialization()
	{
		// AddRange appends, so each call adds the found elements again.
		recordElements.AddRange(Object.FindObjectsOfType<RecordElement>());
		isPlaying = false;
		foreach (RecordElement recordElement in recordElements)
		{
			recordElement.initialize(frameCount);
		}
	}

	private void Update()
	{
		if (isRecording)
		{
			RecordFrame();
		}
		else if (isPlaying)
		{
			PlayFrame();
		}
	}

	/// <summary>
	/// skipByTime is the starting offset in seconds into the clip. recordElements must hold at
	/// least one element. lastFrameNumber is set to -1 so that the first PlayFrame reports a new
	/// frame.
	/// </summary>
	public void startPlayBack(float skipByTime)
	{
		isPlaying = true;
		playBackTime = skipByTime;
		float frameNo_Float = getFrameNoFloatFromPlayBackTime(recordElements[0], playBackTime, clipTime);
		foreach (RecordElement recordElement in recordElements)
		{
			recordElement.startPlayBack(playBackTime, clipTime, frameNo_Float);
		}
		gameStateRecorder.StartPlayback();
		gameStateRecorder.playbackTime = gameStateRecorder.recorderStartTime + playBackTime;
		Time.timeScale = 0.7f;
		CamManager.cm.activateCutSceneCam(recordCam);
		isNewFrame = true;
		lastFrameNumber = -1;
	}

	private void RecordFrame()
	{
		clipTime += Time.deltaTime;
		foreach (RecordElement recordElement in recordElements)
		{
			recordElement.recordFrame();
		}
		gameStateRecorder.SetInteger(AnHash.gameStateInt, InningStates.getHashFromState(Match.mmd.currentInnings.inningStates));
	}

	private void PlayFrame()
	{
		playBackTime += Time.deltaTime;
		// Playback stops 0.5 s before the clip end, or when the mouse button is released.
		if (playBackTime < clipTime - 0.5f)
		{
			float frameNo_Float = getFrameNoFloatFromPlayBackTime(recordElements[0], playBackTime, clipTime);
			foreach (RecordElement recordElement in recordElements)
			{
				recordElement.playFrame(playBackTime, clipTime, frameNo_Float);
			}
			gameStateRecorder.playbackTime = playBackTime;
		}
		else
		{
			stopPlayBack();
		}
		if (Input.GetMouseButtonUp(0))
		{
			stopPlayBack();
		}
		// isNewFrame is true only when the first element's integer frame index changed since the
		// previous PlayFrame; isFrameFirstTimePlayedAndUpdate returns it.
		frameNumber = recordElements[0].frameNo;
		isNewFrame = frameNumber != lastFrameNumber;
		lastFrameNumber = frameNumber;
	}

	public void stopPlayBack()
	{
		// Elements are snapped to 0.3 s before the clip end, and then each element's stopPlayBack
		// moves it to its last sample.
		float frameNo_Float = getFrameNoFloatFromPlayBackTime(recordElements[0], clipTime - 0.3f, clipTime);
		foreach (RecordElement recordElement in recordElements)
		{
			recordElement.playFrame(clipTime - 0.3f, clipTime, frameNo_Float);
		}
		gameStateRecorder.playbackTime = clipTime;
		isPlaying = false;
		foreach (RecordElement recordElement2 in recordElements)
		{
			recordElement2.stopPlayBack();
		}
		gameStateRecorder.StopPlayback();
		CamManager.cm.deactivateCutSceneCam(recordCam);
		Time.timeScale = 0.9f;
	}

	public void startRecording()
	{
		// With replay off, nothing is reset, and clipTime keeps its old value.
		if (!Prefences.p.IsReplayActive())
		{
			return;
		}
		clipTime = 0f;
		isRecording = true;
		foreach (RecordElement recordElement in recordElements)
		{
			recordElement.reset();
			recordElement.startRecording();
		}
		gameStateRecorder.StartRecording(frameCount);
	}

	public void stopRecording()
	{
		if (Prefences.p.IsReplayActive())
		{
			isRecording = false;
			foreach (RecordElement recordElement in recordElements)
			{
				recordElement.stopRecording();
			}
			gameStateRecorder.StopRecording();
		}
	}

	public string getRecordedInningState()
	{
		return InningStates.getStateFromHash(gameStateRecorder.GetInteger(AnHash.gameStateInt));
	}

	public bool isFrameFirstTimePlayedAndUpdate()
	{
		return isNewFrame;
	}

	/// <summary>
	/// The first guess is proportional; for example, 101 samples, a clipTime of 10 and a playback
	/// time of 2.5 give 25. The index then steps until frames[n] &lt;= t &lt;= frames[n+1], and the
	/// result is n plus the fraction between them. A guess outside [5, Count-5] returns the raw
	/// guess clamped to [0, Count-1.001].
	/// </summary>
	public float getFrameNoFloatFromPlayBackTime(RecordElement syncRecodElement, float playbackTime, float clipTime)
	{
		List<Frame> list = syncRecodElement.frames;
		float num = ((float)list.Count - 1f) * playbackTime / clipTime;
		int num2 = Mathf.FloorToInt(num);
		while (true)
		{
			if (num2 >= 5 && num2 <= list.Count - 5)
			{
				if (list[num2].playbackTime <= playbackTime && list[num2 + 1].playbackTime >= playbackTime)
				{
					return (float)num2 + Mathf.InverseLerp(list[num2].playbackTime, list[num2 + 1].playbackTime, playbackTime);
				}
				if (list[num2].playbackTime > playbackTime)
				{
					num2--;
					continue;
				}
				if (list[num2 + 1].playbackTime < playbackTime)
				{
					num2++;
				}
			}
			else
			{
				return Mathf.Clamp(num, 0f, (float)list.Count - 1.001f);
			}
		}
	}
}
