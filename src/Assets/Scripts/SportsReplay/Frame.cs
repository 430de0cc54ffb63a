/*
 * One recorded sample holding position, rotation and accumulated playback time; the constructor
 * leaves ops unset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Frame
{
	public Vector3 position;

	public Quaternion rotation;

	public float playbackTime;

	public List<AnimatorOp> ops;

	public Frame(Vector3 position, Quaternion rotation, float playbackTime)
	{
		this.position = position;
		this.rotation = rotation;
		this.playbackTime = playbackTime;
	}
}
