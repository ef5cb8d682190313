using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's singleton (kept across level loads): loads the game data and gives access to it,
/// and plays sounds.
/// </summary>
public class Main : MonoBehaviour
{
	public const string dataFileName = "gde_data";
	static Main single;
	[Header("Key of the current scene item:")]
	public string nowScene;

	public static Main Sington()
	{
		if (single == null)
		{
			new GameObject("Main").AddComponent<Main>();
		}
		return single;
	}

	void Awake()
	{
		if (single != null && single != this)
		{
			Destroy(gameObject);
			return;
		}
		single = this;
		DontDestroyOnLoad(gameObject);
		GDEDataManager.Init(dataFileName);
		if (string.IsNullOrEmpty(nowScene))
		{
			nowScene = GetData().sceneDataList[0].Key;
		}
	}

	/// <summary>
	/// Every item of T's schema (the type name GDE&lt;Schema&gt;Data), in data order.
	/// </summary>
	public static List<T> GetDataList<T>() where T : IGDEData, new()
	{
		Sington();
		string typeName = typeof(T).Name;
		List<string> keys;
		GDEDataManager.GetAllDataKeysBySchema(typeName.Substring(3, typeName.Length - 7), out keys);
		return GetDataList<T>(keys);
	}

	/// <summary>
	/// The items of the keys that exist, in key order.
	/// </summary>
	public static List<T> GetDataList<T>(List<string> keys) where T : IGDEData, new()
	{
		List<T> list = new List<T>();
		for (int i = 0; i < keys.Count; i++)
		{
			T item = GDEDataExtensions.TryGetCustom<T>(keys[i]);
			if (item != null)
			{
				list.Add(item);
			}
		}
		return list;
	}

	public static bool IsNullOrEmpty(GDECarData data)
	{
		return data == null || string.IsNullOrEmpty(data.Key);
	}

	public static void AddCoin(int coin)
	{
		Sington().GetUserData().coin += coin;
	}

	/// <summary>
	/// The shared data of that car (null when there is no such car).
	/// </summary>
	public GDECarData GetCarDate(string key)
	{
		return GDEDataExtensions.TryGetCustom<GDECarData>(key);
	}

	public List<GDECarData> GetCarDataList(bool onlyUnlocked)
	{
		List<GDECarData> cars = GetDataList<GDECarData>();
		if (onlyUnlocked)
		{
			cars.RemoveAll(x => !x.isUnlock);
		}
		return cars;
	}

	public GDELevelUpData GetLevelUpDate(string key)
	{
		return GDEDataExtensions.TryGetCustom<GDELevelUpData>(key);
	}

	public GDEUserData GetUserData()
	{
		return GetDataList<GDEUserData>()[0];
	}

	public GDEGameData GetData()
	{
		return GetDataList<GDEGameData>()[0];
	}

	public List<GDEDailyMissionData> dailyMissions
	{
		get { return GetDataList<GDEDailyMissionData>(); }
	}

	public List<GDEMissionData> GetMissionsWithTypes(GDEMissionTypeData missionType)
	{
		return GetDataList<GDEMissionData>().FindAll(x => Data<GDEMissionData>.EqualMissionType(missionType, x.missionType));
	}

	public void Play2DSound(string soundName, float volume = 1, float pitch = 1, float delay = 0, float pan = 0)
	{
		AudioSource source = SoundSetting.PlaySound(soundName, volume, pitch, delay);
		if (source != null)
		{
			source.panStereo = pan;
		}
	}

	/// <summary>
	/// Plays a sound at position, kept on followTransform when one is given.
	/// </summary>
	public AudioSource PlaySound(string soundName, Vector3 position, Transform followTransform, bool loop, float volume)
	{
		AudioSource source = SoundSetting.PlaySound(soundName, volume, 1, 0, followTransform);
		if (source != null)
		{
			source.transform.position = position;
			source.loop = loop;
		}
		return source;
	}
}
