/*
 * Holds one car's upgrade levels and unlock flag, stored on a GDECarData record found by
 * resouceName. It also loads that car's level-up records for wheel, moto, rotate, nos, luck and
 * each scene. Every level property and Get/Set pair reads or writes through CarData, and the
 * CarData getter calls InitLevelUpDatas first, so any access fetches the data on demand.
 * InitLevelUpDatas builds lookup keys from resouceName, fetches the records once and then
 * deactivates the GameObject.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class CarDate : MonoBehaviour {

    [SerializeField]
    private GDECarData _carData;
    public int nowWheelLevel {
        get {
            return CarData.wheellevel;
        }
        set {
            CarData.wheellevel = value;
        }
    }

    public int nowMotoLevel {
        get {
            return CarData.motolevel;
        }
        set {
            CarData.motolevel = value;
        }
    }

    public int nowRotateLevel {
        get {
            return CarData.rotatelevel;
        }
        set {
            CarData.rotatelevel = value;
        }
    }

    public int nowNosLevel {
        get {
            return CarData.noslevel;
        }
        set {
            CarData.noslevel = value;
        }
    }

    public int nowLuckLevel {
        get {
            return CarData.lucklevel;
        }
        set {
            CarData.lucklevel = value;
        }
    }

    public void SetWheelLevel(int level) {
        nowWheelLevel = level;
    }
    public void SetNosLevel(int level) {
        nowNosLevel = level;
    }
    public void SetMotoLevel(int level) {
        nowMotoLevel = level;
    }
    public void SetRotateLevel(int level) {
        nowRotateLevel = level;
    }
    public void SetLuckLevel(int level) {
        nowLuckLevel = level;
    }

    public int GetWheelLevel() { return nowWheelLevel; }
    public int GetNosLevel() { return nowNosLevel; }
    public int GetMotoLevel() { return nowMotoLevel; }
    public int GetRotateLevel() { return nowRotateLevel; }
    public int GetLuckLevel() { return nowLuckLevel; }


    public string resouceName = "";

    public Sprite choseImage;
    public Sprite noChoseImage;

    /// <summary>
    /// Every read of CarData runs InitLevelUpDatas, and that includes each level property. After
    /// the first run, that call only fetches _carData again when Main.IsNullOrEmpty reports it
    /// empty.
    /// </summary>
    public GDECarData CarData {
        get {
            InitLevelUpDatas();
            return _carData;
        }
    }
    bool InitedFlag;

    public GDELevelUpData[] wheelUp = new GDELevelUpData[0];

    public GDELevelUpData[] motoUp = new GDELevelUpData[0];

    public GDELevelUpData[] rotateUp = new GDELevelUpData[0];

    public GDELevelUpData[] nosUp = new GDELevelUpData[0];

    public GDELevelUpData[] luckUp = new GDELevelUpData[0];
    public GDELevelUpData[] scenes = new GDELevelUpData[0];

    public void InitLevelUpDatas() {
        // The record lookup comes before the InitedFlag check, so an empty _carData is fetched
        // again on each call, while the level-up arrays below load only once.
        if (Main.IsNullOrEmpty(_carData)) {
            _carData = Main.Sington().GetCarDate(resouceName);
        }

        if (InitedFlag) { return; }
        InitedFlag = true;

        // The loop runs i = 1 to 4, so each list holds four keys; for resouceName "car1" the wheel
        // keys are car1_wheel1 through car1_wheel4.
        int levelEnd = 5;
        var wheelData = new List<string>();
        var motoData = new List<string>();
        var rotateData = new List<string>();
        var nosData = new List<string>();
        var luckData = new List<string>();

        var keyFormat = resouceName + "_" + "{0}" + "{1}";
        for (int i = 1; i < levelEnd; i++) {
            wheelData.Add(string.Format(keyFormat, "wheel", i.ToString()));
            motoData.Add(string.Format(keyFormat, "moto", i.ToString()));
            rotateData.Add(string.Format(keyFormat, "rotate", i.ToString()));
            nosData.Add(string.Format(keyFormat, "nos", i.ToString()));
            luckData.Add(string.Format(keyFormat, "luck", i.ToString()));
        }


        wheelUp = Main.GetDataList<GDELevelUpData>(wheelData).ToArray();
        motoUp = Main.GetDataList<GDELevelUpData>(motoData).ToArray();
        rotateUp = Main.GetDataList<GDELevelUpData>(rotateData).ToArray();
        nosUp = Main.GetDataList<GDELevelUpData>(nosData).ToArray();
        luckUp = Main.GetDataList<GDELevelUpData>(luckData).ToArray();



        // Each scene key is resouceName, an underscore and one entry's Key, giving one key per
        // entry in sceneDataList.
        var scenesKeys = Main.Sington().GetData().sceneDataList;
        var scenesData = new List<string>();

        keyFormat = resouceName + "_" + "{0}";
        for (int i = 0; i < scenesKeys.Count; i++) {
            scenesData.Add(string.Format(keyFormat, scenesKeys[i].Key));
        }
        scenes = Main.GetDataList<GDELevelUpData>(scenesData).ToArray();

        // Deactivates this GameObject after the first load, whether Start ran it or a CarData read
        // did.
        gameObject.SetActive(false);
    }

    public void Start() {
        InitLevelUpDatas();
    }

    /// <summary>
    /// Loads the body asset from the Resources path CarBody/ followed by resouceName.
    /// </summary>
    public Object GetResouce() {
        return Resources.Load("CarBody/" + resouceName);
    }
    public void SetIsUnLock() {
        CarData.isUnlock = true;
    }

    public bool GetIsUnLock() {
        return CarData.isUnlock;
    }

    /// <summary>
    /// Editor context-menu helper that copies the GameObject's name into resouceName, which the
    /// record lookup, the level-up keys and GetResouce all depend on.
    /// </summary>
    [ContextMenu("SetSourceName")]
    public void SetSourceName() {
        resouceName = gameObject.name;
    }
}
