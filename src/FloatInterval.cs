/*
 * Holds a min/max float pair that Unity serializes and shows in the inspector; values are stored
 * unchecked.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatInterval
{
	public float Min
	{
		get { return min; }
		set { min = value; }
	}
	[SerializeField]
	private float min;

	public float Max
	{
		get { return max; }
		set { max = value; }
	}
	[SerializeField]
	private float max;
}
