/*
 * Generic mission list over GDE records that expose reward, unlock, type, name, value, money, mark
 * and current-value properties. Its constructors pass a type name, a type key or a type record to
 * Data<T>.
 */
using System;
using GameDataEditor;
using UnityEngine;

using ExtensityMethodLibrary;

[Serializable]
public class MissionTypeArray<T> : Data<T> where T : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue {

    public MissionTypeArray(string targetMissionTypeString) : base(targetMissionTypeString) { }
    public MissionTypeArray(GDEMissionTypeDataKeys typeDataKey) : base(typeDataKey) { }
    public MissionTypeArray(GDEMissionTypeData targetMissionTypeData) : base(targetMissionTypeData) { }
}
