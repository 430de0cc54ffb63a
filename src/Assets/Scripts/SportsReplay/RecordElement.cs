/*
 * Records one object's transform each frame into a rolling list of at most frameCount samples,
 * alongside the object's Animator recorder if it has one. During replay, RecordManager passes a
 * fractional frame index, and playFrame interpolates the transform and animator time from
 * neighbouring samples. The expected order is initialize, then reset and startRecording,
 * recordFrame each frame, stopRecording, then startPlayBack, playFrame each frame and
 * stopPlayBack.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordElement : MonoBehaviour
{
	public Animator animator;

	public int frameCount;

	public int frameNo;

	private Transform element;

	public Frame Initialframe;

	public List<Frame> frames = new List<Frame>();

	private float ta;

	public void initialize(int frameCount)
	{
		Initialframe = new Frame(base.transform.position, base.transform.rotation, 0f);
		this.frameCount = frameCount;
		if (GetComponent<Animator>())
		{
			animator = GetComponent<Animator>();
		}
		else
		{
			animator = null;
		}
		// The capacity is preallocated only; the list starts empty.
		frames = new List<Frame>(frameCount);
	}

	public void reset()
	{
		frames.Clear();
		frameNo = 0;
	}

	public void startRecording()
	{
		if (animator)
		{
			animator.StartRecording(frameCount);
		}
		ta = 0f;
		getInitial();
	}

	public void stopRecording()
	{
		if (animator)
		{
			animator.StopRecording();
		}
	}

	public void startPlayBack(float playbackTime, float clipTime, float frameNoF)
	{
		if (animator)
		{
			animator.StartPlayback();
			animator.playbackTime = animator.recorderStartTime + clipTime;
		}
		playFrame(playbackTime, clipTime, frameNoF);
	}

	public void stopPlayBack()
	{
		resume_To_Initial();
		if (animator)
		{
			animator.StopPlayback();
		}
	}

	/// <summary>
	/// Skips while the pause panel is open or an ad is showing. ta grows by deltaTime times the
	/// animator speed, or times 1 with no animator. Once full, the oldest sample is dropped, so
	/// with a frameCount of 3, a fourth sample removes the first.
	/// </summary>
	public void recordFrame()
	{
		if (!PauseMenu.pm.pausePanel.activeSelf && !SwitchKill.IsAdShowing)
		{
			if (frames.Count < frameCount)
			{
				ta += Time.deltaTime * ((!animator) ? 1f : animator.speed);
				frames.Add(new Frame(base.transform.position, base.transform.rotation, ta));
			}
			else
			{
				ta += Time.deltaTime * ((!animator) ? 1f : animator.speed);
				frames.RemoveAt(0);
				frames.Add(new Frame(base.transform.position, base.transform.rotation, ta));
			}
		}
	}

	public void getInitial()
	{
		Initialframe.position = base.transform.position;
		Initialframe.rotation = base.transform.rotation;
	}

	/// <summary>
	/// Position and rotation come from samples n+1 and n+2, and animator time from n and n+1, using
	/// the fractional part. For example, 7.25 puts the object 25% of the way from sample 8 to
	/// sample 9. Index n+2 must lie inside the list.
	/// </summary>
	public void playFrame(float playbackTime, float clipTime, float frameNo2)
	{
		frameNo = Mathf.FloorToInt(frameNo2);
		float num2 = frameNo2 - (float)frameNo;
		if (frames[frameNo] != null && frames[frameNo + 1] != null && frames[frameNo + 2] != null)
		{
			base.transform.position = Vector3.Lerp(frames[frameNo + 1].position, frames[frameNo + 2].position, num2);
			base.transform.rotation = Quaternion.Lerp(frames[frameNo + 1].rotation, frames[frameNo + 2].rotation, num2);
			if (animator)
			{
				// If the sample's time lies past the animator's recorded range, the animator is
				// held 0.03 s before its stop time.
				if (frames[frameNo].playbackTime + animator.recorderStartTime > animator.recorderStopTime)
				{
					animator.playbackTime = animator.recorderStopTime - 0.03f;
				}
				else
				{
					animator.playbackTime = Mathf.Lerp(frames[frameNo].playbackTime, frames[frameNo + 1].playbackTime, num2);
				}
			}
		}
	}

	/// <summary>
	/// Moves the object to the last recorded sample, so frames must not be empty.
	/// </summary>
	public void resume_To_Initial()
	{
		base.transform.position = frames[frames.Count - 1].position;
		base.transform.rotation = frames[frames.Count - 1].rotation;
		if (animator)
		{
			animator.playbackTime = animator.recorderStopTime;
		}
	}
}
