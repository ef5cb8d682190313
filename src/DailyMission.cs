using GameDataEditor;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DailyMission : MissionTypeArray<GDEDailyMissionData> {
    public DailyMission(GDEMissionTypeData targetMissionTypeData, bool autoInit = true)
        : base(targetMissionTypeData) {
        if (autoInit) { Init(); }
    }

    /// <summary>
    /// Keeps only the loaded daily missions whose type matches this list's type. It passes true to
    /// SetInitValue, where achievements pass false.
    /// </summary>
    public override void Init() {
        List<GDEDailyMissionData> tempList = Main.Sington().dailyMissions;

        for (int i = 0; i < tempList.Count; i++) {
            if (Data<GDEDailyMissionData>.EqualMissionType(missionTypeData, tempList[i].missionType)) {
                Add(tempList[i]);
            }
        }

        SetInitValue(true);
    }
}
