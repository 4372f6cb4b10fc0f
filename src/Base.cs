using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 基础数据：游戏模式、五角星、复活次数、最远距离、新手引导、图鉴解锁和商店加成，都用 PlayerPrefs 保存
/// </summary>
public class Base : MonoBehaviour
{
    public static Base Instance;

    //游戏模式
    public const int Story = 0;
    public const int Endless = 1;
    [HideInInspector]
    public int GameMode = Story;

    //图鉴
    public const string DoodlingHeart = "DoodlingHeart";
    public const string DoodlingStar = "DoodlingStar";
    public const string Doodling0 = "Doodling_0";
    public const string Doodling1 = "Doodling_1";
    public const string Doodling2 = "Doodling_2";

    //涂鸦的名字，下标对应 Doodling_下标
    private static readonly string[] DoodlingNames = new string[] {
        "黑夜", "打针", "拔牙", "第一天上学", "第一次考试", "长大", "唠叨", "中考", "题海", "高考",
        "录取通知书", "想家", "迷茫", "恋爱", "考研", "毕业", "找工作", "业绩", "催婚", "创业",
        "买房", "买车", "新生命", "叛逆", "病痛", "白发", "孩子结婚", "空巢", "卧病", "回忆"
    };

    //解锁距离：故事模式里第一次出现这个障碍的距离段的上限
    private static readonly int[] DoodlingDistances = new int[] {
        1095, 1460, 2190, 2555, 2920, 4380, 4745, 5110, 5475, 5840,
        6205, 6570, 6570, 6935, 7300, 8030, 8030, 8395, 9125, 9490,
        9855, 9855, 10950, 12775, 14600, 16425, 18250, 21900, 29200, 29200
    };

    //商店加成每次增加的秒数
    private const long AddDurationTime = 5 * 60;

    private const string StarCountKey = "GameStarCount";
    private const string ReviveCountKey = "ReviveCount";
    private const string StoryMaxDistanceKey = "StoryMaxDistance";
    private const string EndlessMaxDistanceKey = "EndlessMaxDistance";
    private const string GuideStateKey = "GuideState";
    private const string UnlockKey = "Unlock_";
    private const string BrushCapacityTimeKey = "BrushCapacityTime";
    private const string InvTimeKey = "InvTime";
    private const string ConversionTimeKey = "ConversionTime";

    void Awake()
    {
        Instance = this;
    }

    //加载场景
    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    #region 五角星和复活次数
    public int GetGameStarCount()
    {
        return PlayerPrefs.GetInt(StarCountKey);
    }

    //增加或减少五角星
    public void SetGameStarCount(int num)
    {
        PlayerPrefs.SetInt(StarCountKey, GetGameStarCount() + num);
    }

    public int GetReviveCount()
    {
        return PlayerPrefs.GetInt(ReviveCountKey);
    }

    //增加或减少复活次数
    public void SetReviveCount(int num)
    {
        PlayerPrefs.SetInt(ReviveCountKey, GetReviveCount() + num);
    }
    #endregion

    #region 最远距离
    public long GetStoryMaxDistance(long distance, out long old)
    {
        return GetMaxDistance(StoryMaxDistanceKey, distance, out old);
    }

    public long GetEndlessMaxDistance(long distance, out long old)
    {
        return GetMaxDistance(EndlessMaxDistanceKey, distance, out old);
    }

    //保存并返回最远距离，old 是这次之前的最远距离
    private long GetMaxDistance(string key, long distance, out long old)
    {
        old = PlayerPrefs.GetInt(key);
        if (distance > old)
        {
            PlayerPrefs.SetInt(key, (int)distance);
            return distance;
        }
        return old;
    }
    #endregion

    #region 新手引导
    public bool GetGuideState()
    {
        return PlayerPrefs.GetInt(GuideStateKey) == 1;
    }

    public void SetGuideState(bool state)
    {
        PlayerPrefs.SetInt(GuideStateKey, state ? 1 : 0);
    }
    #endregion

    #region 图鉴
    //爱心、五角星，然后 Doodling_0 到 Doodling_29
    public string[] GetDoodlingSpiteStr()
    {
        string[] keys = new string[DoodlingNames.Length + 2];
        keys[0] = DoodlingHeart;
        keys[1] = DoodlingStar;
        for (int i = 0; i < DoodlingNames.Length; i++)
        {
            keys[i + 2] = "Doodling_" + i;
        }
        return keys;
    }

    //涂鸦的下标，爱心和五角星是 -1
    private int GetDoodlingIndex(string key)
    {
        return Array.IndexOf(GetDoodlingSpiteStr(), key) - 2;
    }

    public string GetDoodlingName(string key)
    {
        if (key == DoodlingHeart)
        {
            return "爱心";
        }
        if (key == DoodlingStar)
        {
            return "五角星";
        }
        return DoodlingNames[GetDoodlingIndex(key)];
    }

    public Sprite GetDoodlingSprite(string key)
    {
        return Resources.Load<Sprite>(key);
    }

    public int GetDoodlingDistance(string key)
    {
        int index = GetDoodlingIndex(key);
        return index < 0 ? 0 : DoodlingDistances[index];
    }

    //是否已经解锁，爱心和五角星一直是解锁的
    public bool GetDoodlingState(string key)
    {
        return GetDoodlingIndex(key) < 0 || PlayerPrefs.GetInt(UnlockKey + key) == 1;
    }

    //解锁达到这个距离的涂鸦
    public void IsUnlockDistance(long distance)
    {
        foreach (string key in GetDoodlingSpiteStr())
        {
            if (!GetDoodlingState(key) && distance >= GetDoodlingDistance(key))
            {
                PlayerPrefs.SetInt(UnlockKey + key, 1);
            }
        }
    }

    //从头数连续解锁的数量，Doodling_0 到 Doodling_2 解锁时是 5
    public int GetUnlockIndex()
    {
        string[] keys = GetDoodlingSpiteStr();
        int index = 0;
        while (index < keys.Length && GetDoodlingState(keys[index]))
        {
            index++;
        }
        return index;
    }
    #endregion

    #region 商店加成
    //现在的时间，秒
    private long GetNowTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    private long GetEndTime(string key)
    {
        return long.Parse(PlayerPrefs.GetString(key, "0"));
    }

    //加五分钟，没有在运行时从现在开始算
    private void AddDuration(string key)
    {
        long end = Math.Max(GetEndTime(key), GetNowTime()) + AddDurationTime;
        PlayerPrefs.SetString(key, end.ToString());
    }

    public void AddBrushCapacity()
    {
        AddDuration(BrushCapacityTimeKey);
    }

    public void AddInvTime()
    {
        AddDuration(InvTimeKey);
    }

    public void AddConversion()
    {
        AddDuration(ConversionTimeKey);
    }

    public long GetMaxBrushDurationTime()
    {
        return GetEndTime(BrushCapacityTimeKey);
    }

    public long GetMaxInvDurationTime()
    {
        return GetEndTime(InvTimeKey);
    }

    public long GetMaxConversionDurationTime()
    {
        return GetEndTime(ConversionTimeKey);
    }

    //加成已经结束
    public bool IsCancelAddBrushCapacity()
    {
        return GetMaxBrushDurationTime() <= GetNowTime();
    }

    public bool IsCancelAddInvTime()
    {
        return GetMaxInvDurationTime() <= GetNowTime();
    }

    public bool IsCancelAddConversion()
    {
        return GetMaxConversionDurationTime() <= GetNowTime();
    }

    //剩余时间 mm:ss，LeftTime 是剩余秒数，结束后是 0
    public string GetNowTimeSpace(long end, out long LeftTime)
    {
        LeftTime = Math.Max(0, end - GetNowTime());
        return (LeftTime / 60).ToString("00") + ":" + (LeftTime % 60).ToString("00");
    }

    //加成运行时能量槽、无敌时间、转换能力翻倍
    public int GetBrushCapacity()
    {
        return IsCancelAddBrushCapacity() ? 400 : 800;
    }

    public float GetInvTime()
    {
        return IsCancelAddInvTime() ? 10f : 20f;
    }

    public int GetConversion()
    {
        return IsCancelAddConversion() ? 1 : 2;
    }
    #endregion
}
