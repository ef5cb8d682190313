/*
 * Builds the mission list for one mission type. It clears the list, adds the missions Main returns
 * for that type and logs any exception. It then calls SetInitValue(false).
 */
using GameDataEditor;
using System;
using UnityEngine;

[Serializable]
public class AchievementMission : MissionTypeArray<GDEMissionData> {

    public AchievementMission(string targetMissionTypeString, bool autoInit = true) : base(targetMissionTypeString) {
        if (autoInit) { Init(); }
    }

    public override void Init() {
        missionList.Clear();
        try {
            AddRange(Main.Sington().GetMissionsWithTypes(missionTypeData));
        } catch (Exception e) {
            Debug.LogError(missionTypeName + "--> Init Error " + e.Message);
        }
        SetInitValue(false);
    }
}
