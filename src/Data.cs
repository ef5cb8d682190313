using System;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// A list of missions of one mission type, given by key, by enum key or as data.
/// </summary>
[Serializable]
public class Data<T> where T : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType
{
    public string missionTypeName;
    public GDEMissionTypeData missionTypeData;
    public List<T> missionList = new List<T>();

    public Data(string targetMissionTypeString)
    {
        missionTypeName = targetMissionTypeString;
        missionTypeData = GDEDataExtensions.TryGetCustom<GDEMissionTypeData>(targetMissionTypeString);
    }

    public Data(GDEMissionTypeDataKeys typeDataKey) : this(typeDataKey.ToString()) { }

    public Data(GDEMissionTypeData targetMissionTypeData)
    {
        missionTypeData = targetMissionTypeData;
        missionTypeName = targetMissionTypeData == null ? null : targetMissionTypeData.Key;
    }

    public void Add(T mission)
    {
        missionList.Add(mission);
    }

    public void AddRange(IEnumerable<T> missions)
    {
        missionList.AddRange(missions);
    }

    /// <summary>
    /// Rebuilds the list; the base starts it empty.
    /// </summary>
    public virtual void Init()
    {
        missionList.Clear();
    }

    /// <summary>
    /// True when both types are given and have the same key.
    /// </summary>
    public static bool EqualMissionType(GDEMissionTypeData a, GDEMissionTypeData b)
    {
        return a != null && b != null && a.Key == b.Key;
    }

    /// <summary>
    /// unlockAll (daily): every mission is unlocked. Otherwise (a chain of achievements) only the
    /// first mission not yet rewarded is unlocked.
    /// </summary>
    public void SetInitValue(bool unlockAll)
    {
        for (int i = 0; i < missionList.Count; i++)
        {
            if (unlockAll)
            {
                missionList[i].isUnlock = true;
            }
            else if (!missionList[i].isReward)
            {
                missionList[i].isUnlock = true;
                return;
            }
        }
    }
}
