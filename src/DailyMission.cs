/*
 * Fills the mission list with the entries of Main's dailyMissions whose missionType matches this
 * type, keeping their order. It then calls SetInitValue(true); unlike the achievement list, it
 * does not clear the list first.
 */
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

    public override void Init() {
        List<GDEDailyMissionData> dailyMissions = Main.Sington().dailyMissions;

        for (int i = 0; i < dailyMissions.Count; i++) {
            if (EqualMissionType(missionTypeData, dailyMissions[i].missionType)) {
                Add(dailyMissions[i]);
            }
        }

        SetInitValue(true);
    }
}
