using UnityEngine;

/// <summary>
/// The user's VIP level (saved) and the boost-bar gain ratio it gives.
/// </summary>
public class VipSystem
{
	static VipSystem single;
	// Ratio for VIP level 1, 2, 3...; levels above the list use the last entry.
	public float[] boostRatios = { 1.2f, 1.5f, 2f };

	public static VipSystem Sington()
	{
		if (single == null)
		{
			single = new VipSystem();
		}
		return single;
	}

	public int vipLevel
	{
		get { return PlayerPrefs.GetInt("VipLevel", 0); }
		set { PlayerPrefs.SetInt("VipLevel", value); }
	}

	public float NowBoostRatioValue()
	{
		int level = vipLevel;
		return level <= 0 ? 1 : boostRatios[Mathf.Min(level, boostRatios.Length) - 1];
	}
}
