/*
 * Stores serializable sprite animation data and maps elapsed time to a frame index by adding frame
 * durations in list order. For example, with durations 0.1 and 0.2, a time of 0.25 falls in the
 * second frame. CalcMax must run after the frames change, because the loop wrap in GetFrame and
 * the end check in UpdateTime both read maxTime.
 */
using System;
using System.Collections.Generic;

#region Animation Data

[System.Serializable]
public class Ferr2D_Frame
{
	public int index;
	public float duration;
}

[System.Serializable]
public class Ferr2D_Animation
{
	public string        name;
	public string        next;
	public float         maxTime;
	public List<Ferr2D_Frame> frames;
	public Ferr2D_LoopMode  loop;

	public Ferr2D_Animation( string aName )
	{
		name   = aName;
		next   = "";
		frames = new List<Ferr2D_Frame>();
	}

	public int GetFrame( float aTime )
	{
		if (loop == Ferr2D_LoopMode.Loop)
		{
			aTime %= maxTime;
		}

		float tempTime = 0.0f;
		for (int i = 0; i < frames.Count; i++)
		{
			tempTime += frames[i].duration;

			if (aTime < tempTime)
			{
				return frames[i].index;
			}
		}

		// This line runs when aTime is at or past the summed durations, so the animation holds its
		// last frame.
		return frames[frames.Count - 1].index;
	}

	/// <summary>
	/// return true is next anim need change.
	/// </summary>
	/// <param name="aTime"></param>
	/// <returns></returns>
	public bool UpdateTime( ref float aTime )
	{
		if (aTime > maxTime)
		{
			if (loop == Ferr2D_LoopMode.Loop)
			{
				aTime = aTime - maxTime;
			}
			if( loop == Ferr2D_LoopMode.Once)
			{
				aTime = maxTime;
			}
			return true;
		}

		return false;
	}

	public void CalcMax()
	{
		maxTime = 0.0f;

		for (int i = 0; i < frames.Count; i++)
		{
			maxTime += frames[i].duration;
		}
	}
}
#endregion
