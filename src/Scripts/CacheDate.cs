/*
 * Caches player data stored in PlayerPrefs and tracks daily sign-in. Each property loads its
 * stored value the first time it is read while the cached field is still zero. The upgrade stats
 * and skins fall back to defaults when nothing positive is stored, and write those defaults back.
 * Awake sets the shared instance, then compares the stored date with now to count a new sign-in
 * day and raise isSign. The Weight, Speed and Shield setters change only the cache, while
 * WeightUp, SpeedUp and ShieldUp increment the value and save it.
 */
using System;
using UnityEngine;

public class CacheDate : MonoBehaviour {

    public static CacheDate instance;
    private int _weight;
    private int _speed;
    private int _shield;
    /// <summary>
    /// Dates are stored without a time of day, so a stored date parses back as midnight.
    /// </summary>
    private String format = "yyyy-MM-dd";
    public int _days;
    public string _date;
    public bool isSign;
    public int _shieldSkin;
    public int _princessSkin;
    public int _score;
    public AdsType adsType;

    /// <summary>
    /// Falls back to the upgrade table's entry 0, the Hp row, when no positive value is stored;
    /// Speed and Shield use entries 1 and 2 the same way.
    /// </summary>
    public int Weight {
        get {
            if (_weight == 0) {
                _weight = PlayerPrefs.GetInt("Weight");
                _weight = _weight > 0 ? _weight : (int)UpgradeSettingList.inst.list[0].initialValue;
                PlayerPrefs.SetInt("Weight", _weight);
            }
            return _weight;
        }
        set {
            _weight = value;

        }
    }

    public int Speed {
        get {
            if (_speed == 0) {
                _speed = PlayerPrefs.GetInt("Speed");
                _speed = _speed > 0 ? _speed : (int)UpgradeSettingList.inst.list[1].initialValue;
                PlayerPrefs.SetInt("Speed", _speed);
            }
            return _speed;
        }
        set {
            _speed = value;

        }
    }

    public int Shield {
        get {
            if (_shield == 0) {
                _shield = PlayerPrefs.GetInt("Shield");
                _shield = _shield > 0 ? _shield : (int)UpgradeSettingList.inst.list[2].initialValue;
                PlayerPrefs.SetInt("Shield", _shield);
            }
            return _shield;
        }
        set {
            _shield = value;

        }
    }

    public int Days {
        get {
            // Zero means not yet loaded, so a stored zero is simply read again on the next access.
            if (_days == 0) {
                _days = PlayerPrefs.GetInt("Days");
            }
            return _days;
        }
        set {
            _days = value;
            PlayerPrefs.SetInt("Days", _days);


        }
    }

    public string Date {
        get {
            if (_date == string.Empty) {
                _date = PlayerPrefs.GetString("Date");
            }
            return _date;
        }
        set {
            _date = value;
            PlayerPrefs.SetString("Date", _date);


        }
    }

    public int ShieldSkin {
        get {
            if (_shieldSkin == 0) {
                _shieldSkin = PlayerPrefs.GetInt("ShieldSkin");
                // 11000 is the shield skin used when nothing positive is stored; PrincessSkin uses
                // 10000 the same way.
                _shieldSkin = _shieldSkin > 0 ? _shieldSkin : 11000;
                PlayerPrefs.SetInt("ShieldSkin", _shieldSkin);
            }
            return _shieldSkin;
        }
        set {
            _shieldSkin = value;
            PlayerPrefs.SetInt("ShieldSkin", _shieldSkin);

        }
    }

    public int PrincessSkin {
        get {
            if (_princessSkin == 0) {
                _princessSkin = PlayerPrefs.GetInt("PrincessSkin");
                _princessSkin = _princessSkin > 0 ? _princessSkin : 10000;
                PlayerPrefs.SetInt("PrincessSkin", _princessSkin);
            }
            return _princessSkin;
        }
        set {
            _princessSkin = value;
            PlayerPrefs.SetInt("PrincessSkin", _princessSkin);

        }
    }

    public int Score {
        get {
            if (_score == 0) {
                _score = PlayerPrefs.GetInt("Score");
            }
            return _score;
        }
        set {
            _score = value;
            PlayerPrefs.SetInt("Score", _score);
        }
    }

    void Start() {
        if (ProtectedEntry.inst.IsTest) Test();
    }

    void Update() {

    }

    void Awake() {

        instance = this;

        if (ShieldSkin == 0 && PrincessSkin == 0) {
            ShieldSkin = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.None, 0);
            PrincessSkin = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.Theme, 0);
        }

        // A stored date means a returning player. A new day counts only when at least one whole
        // day has passed since midnight of the stored date: stored yesterday with now at 00:30
        // today gives 24.5 hours, so days = 1.
        if (Date != null && Date != string.Empty) {

            DateTime date = Convert.ToDateTime(Date);
            DateTime now = DateTime.Now;
            int days = (now - date).Days;
            // Days counts sign-in days, not a streak, so a gap of several days still adds just
            // one.
            if (days > 0) {
                Days++;
                Date = now.ToString(format);
                isSign = true;
            }
        } else {
            // With no date stored and no Days saved, Days goes from 0 to 1.
            Days++;
            Date = DateTime.Now.ToString(format);
            isSign = true;
        }
        SingerMonoObject<SoundManager>.inst.IsOneToggle = true;

    }

    /// <summary>
    /// Raises the cached level by one and saves it under the same key the Weight getter reads.
    /// </summary>
    public int WeightUp() {
        _weight++;
        PlayerPrefs.SetInt("Weight", _weight);
        return _weight;
    }
    public int SpeedUp() {
        _speed++;
        PlayerPrefs.SetInt("Speed", _speed);
        return _speed;
    }
    public int ShieldUp() {
        _shield++;
        PlayerPrefs.SetInt("Shield", _shield);
        return _shield;
    }

    /// <summary>
    /// Grants 999999 of the first currency and one item for every skin listed under the None and
    /// Theme types; Start runs this only when ProtectedEntry reports IsTest.
    /// </summary>
    public void Test() {
        SingerObject<MoneyManager>.inst.AddMoney(999999, MoneyManager.MoneyType.Money1);
        for (int i = 0; i < SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None].Count; i++) {
            SingerObject<ItemManager>.inst.AddItem(SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][i]), 1);
        }
        for (int i = 0; i < SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme].Count; i++) {
            SingerObject<ItemManager>.inst.AddItem(SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.Theme, SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][i]), 1);
        }
    }

    public enum AdsType {
        Null,
        DoubleMoney,
        Respawn,
        MoneySkin,
        MoneyLevel
    }
}
