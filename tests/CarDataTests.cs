using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

// Jobs 2-4: CarDate, GDECarData and the mission lists on src/Resources/gde_data.txt.
public class CarDataTests
{
    public CarDataTests() { Host.Reset(); }

    /// <summary>
    /// Turns records into their keys so that a list can be compared with an expected array of key
    /// strings.
    /// </summary>
    static string[] Keys<T>(T[] items) where T : IGDEData { return items.Select(x => x.Key).ToArray(); }

    [Fact]
    public void CarDateReadsAndWritesLevelsAndBuildsTheLevelUpTables()
    {
        GameObject go = new GameObject("carbody2");
        CarDate date = go.AddComponent<CarDate>();
        date.SetSourceName();
        Assert.Equal(0, date.GetWheelLevel());               // first read builds the tables and hides the object
        Assert.False(go.activeSelf);
        Assert.Equal(new[] { "carbody2_wheel1", "carbody2_wheel2", "carbody2_wheel3", "carbody2_wheel4" }, Keys(date.wheelUp));
        Assert.Equal("carbody2_luck4", date.luckUp[3].Key);
        Assert.Equal(new[] { "carbody2_scene1", "carbody2_scene2" }, Keys(date.scenes));
        date.SetMotoLevel(3);
        date.SetNosLevel(2);
        // The component's CarData is the same object that Main gives out for this key, so levels
        // set through CarDate show up here directly.
        GDECarData shared = Main.Sington().GetCarDate("carbody2");
        Assert.Same(shared, date.CarData);
        Assert.Equal(3, shared.motolevel);
        Assert.Equal(2, date.GetNosLevel());
        Assert.False(date.GetIsUnLock());
        date.SetIsUnLock();
        Assert.True(shared.isUnlock);
    }

    [Fact]
    public void CarDataKeepsSavedOverridesAndResetsToTheSchema()
    {
        GDECarData car = Main.Sington().GetCarDate("carbody1");
        Assert.Equal(15f, car.carSpeed);
        Assert.Equal(0.6f, car.wheelFriction);
        Assert.True(car.isUnlock);
        Assert.Equal(new[] { "ngun1" }, car.gunList);
        Assert.Equal("unlock_carbody1", car.unLockItem.Key);
        car.carSpeed = 22;
        car.rotatelevel = 4;
        car.nowGun = "ngun2";
        car.isUnlock = false;
        PlayerPrefs.SetInt("unlock_carbody1_coin", 77);     // a saved value of its unlock item
        // Reloading the data file means every value read below has been saved, not just edited in
        // memory; the coin value comes from the PlayerPrefs entry written above.
        GDEDataManager.Init(Main.dataFileName);
        car = Main.Sington().GetCarDate("carbody1");
        Assert.Equal(22f, car.carSpeed);
        Assert.Equal(4, car.rotatelevel);
        Assert.Equal("ngun2", car.nowGun);
        Assert.False(car.isUnlock);
        Assert.Equal(77, car.unLockItem.coin);
        Assert.Equal(10f, car.rotatePower);                  // not set: schema value
        // Only carSpeed goes back to its schema value; the reload after it shows that this reset
        // is saved too.
        car.Reset_carSpeed();
        Assert.Equal(15f, car.carSpeed);
        Assert.Equal(4, car.rotatelevel);                    // other overrides stay
        GDEDataManager.Init(Main.dataFileName);
        car = Main.Sington().GetCarDate("carbody1");
        Assert.Equal(15f, car.carSpeed);
        Assert.Equal(4, car.rotatelevel);
        car.ResetAll();
        Assert.Equal(0, car.rotatelevel);
        Assert.Equal("ngun1", car.nowGun);
        Assert.True(car.isUnlock);
        Assert.Equal(0, car.unLockItem.coin);                // the unlock item is reset with the car
        // Reloading once more shows that ResetAll removed the saved overrides and did not just
        // change the loaded values.
        GDEDataManager.Init(Main.dataFileName);
        car = Main.Sington().GetCarDate("carbody1");
        Assert.Equal(0, car.rotatelevel);
        Assert.True(car.isUnlock);
        Assert.Equal(0, car.unLockItem.coin);
    }

    [Fact]
    public void AchievementsUnlockTheFirstUnrewardedMissionOfTheirType()
    {
        AchievementMission distance = new AchievementMission("Distance");
        Assert.Equal(new[] { "mission_distance1", "mission_distance2", "mission_distance3" }, distance.missionList.Select(x => x.Key));
        Assert.Equal(new[] { true, false, false }, distance.missionList.Select(x => x.isUnlock));
        // Once the first mission is rewarded, a newly built list also unlocks the second one,
        // because that is now the first unrewarded mission of the type.
        distance.missionList[0].isReward = true;
        // Building the list from the enum's name gives the same result as the literal "Distance".
        AchievementMission again = new AchievementMission(GDEMissionTypeDataKeys.Distance.ToString());
        Assert.Equal(new[] { true, true, false }, again.missionList.Select(x => x.isUnlock));
        // Building the Distance lists unlocks no mission of any other type.
        Assert.DoesNotContain(Main.GetDataList<GDEMissionData>(), x => x.missionType.Key != "Distance" && x.isUnlock);
    }

    [Fact]
    public void DailyMissionsOfTheirTypeAreAllUnlocked()
    {
        DailyMission flip = new DailyMission(GDEDataExtensions.TryGetCustom<GDEMissionTypeData>("Flip"));
        Assert.Equal(new[] { "daily_flip" }, flip.missionList.Select(x => x.Key));
        Assert.True(flip.missionList[0].isUnlock);
        // A daily mission of another type, which is not built here, stays locked.
        Assert.False(Main.Sington().dailyMissions.First(x => x.Key == "daily_coin").isUnlock);
    }
}
