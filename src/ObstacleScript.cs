/*
 * Picks an obstacle prefab from Obs and returns it without creating it. In Story mode the pick
 * depends on distance; otherwise it depends on Base's unlock index. Awake publishes the static
 * Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ObstacleScript : MonoBehaviour
{
    [Header("添加容器")]
    public GameObject ObsContainer;
    
    [Header("障碍物体")]
    public List<GameObject> Obs;
    /// <summary>
    /// Set in Awake, so other scripts can reach it from their Start. If more than one exists, the
    /// last to wake wins.
    /// </summary>
    public static ObstacleScript Instance;

    void Awake()
    {
        Instance = this;
    }

    public GameObject Create()
    {
        // Holds the candidate indices for the current band, and each one has an equal chance.
        ArrayList SelectNum = new ArrayList();
        int res = 0;
        if (Base.Instance.GameMode == Base.Story)
        {
            // Bands are tested in rising order and the first match wins. Each bound is inclusive
            // except the 29200 split. All bounds are multiples of 365, from 1095 = 3×365 to 29200
            // = 80×365.
            float P = Game.Instance.GetGameDistance();
            // For example, P = 5000 passes 4745 and stops at the 5110 band, giving {4, 5, 6, 7} at
            // 25% each.
            if ( P <= 1095f ){
                SelectNum.Add(0);
            }else if ( P <= 1460f ){
                SelectNum.Add(0);
                SelectNum.Add(1);
            }else if ( P <= 2190f ){
                SelectNum.Add(0);
                SelectNum.Add(1);
                SelectNum.Add(2);
            }else if ( P <= 2555f ){
                SelectNum.Add(0);
                SelectNum.Add(1);
                SelectNum.Add(2);
                SelectNum.Add(3);
            }else if ( P <= 2920f ){
                SelectNum.Add(2);
                SelectNum.Add(3);
                SelectNum.Add(4);
            }else if ( P <= 4380f ){
                SelectNum.Add(3);
                SelectNum.Add(4);
                SelectNum.Add(5);
            }else if ( P <= 4745f ){
                SelectNum.Add(4);
                SelectNum.Add(5);
                SelectNum.Add(6);
            }else if ( P <= 5110f ){
                SelectNum.Add(4);
                SelectNum.Add(5);
                SelectNum.Add(6);
                SelectNum.Add(7);
            }else if ( P <= 5475f ){
                SelectNum.Add(4);
                SelectNum.Add(6);
                SelectNum.Add(8);
            }else if ( P <= 5840f ){
                SelectNum.Add(6);
                SelectNum.Add(8);
                SelectNum.Add(9);
            }else if ( P <= 6205f ){
                // Bands need not hold consecutive indices; this one picks only 6 or 10. Obs needs
                // at least 30 entries because 29 is used.
                SelectNum.Add(6);
                SelectNum.Add(10);
            }else if ( P <= 6570f ){
                SelectNum.Add(11);
                SelectNum.Add(12);
            }else if ( P <= 6935f ){
                SelectNum.Add(11);
                SelectNum.Add(12);
                SelectNum.Add(13);
            }else if ( P <= 7300f ){
                SelectNum.Add(12);
                SelectNum.Add(13);
                SelectNum.Add(14);
            }else if ( P <= 7665f ){
                SelectNum.Add(14);
            }else if ( P <= 8030f ){
                SelectNum.Add(15);
                SelectNum.Add(16);
            }else if ( P <= 8395f ){
                SelectNum.Add(16);
                SelectNum.Add(17);
            }else if ( P <= 8760f ){
                SelectNum.Add(17);
            }else if ( P <= 9125f ){
                SelectNum.Add(17);
                SelectNum.Add(18);
            }else if ( P <= 9490f ){
                SelectNum.Add(17);
                SelectNum.Add(18);
                SelectNum.Add(19);
            }else if ( P <= 9855f ){
                SelectNum.Add(19);
                SelectNum.Add(20);
                SelectNum.Add(21);
            }else if ( P <= 10220f ){
                SelectNum.Add(19);
                SelectNum.Add(20);
                SelectNum.Add(21);
            }else if ( P <= 10950f ){
                SelectNum.Add(19);
                SelectNum.Add(20);
                SelectNum.Add(21);
                SelectNum.Add(22);
            }else if ( P <= 12775f ){
                SelectNum.Add(19);
                SelectNum.Add(20);
                SelectNum.Add(21);
                SelectNum.Add(23);
            }else if ( P <= 14600f ){
                SelectNum.Add(20);
                SelectNum.Add(21);
                SelectNum.Add(24);
            }else if ( P <= 16425f ){
                SelectNum.Add(24);
                SelectNum.Add(25);
            }else if ( P <= 18250f ){
                SelectNum.Add(24);
                SelectNum.Add(25);
                SelectNum.Add(26);
            }else if ( P <= 21900f ){
                SelectNum.Add(24);
                SelectNum.Add(25);
                SelectNum.Add(27);
            }else if ( P < 29200f ){
                SelectNum.Add(24);
                SelectNum.Add(25);
                SelectNum.Add(27);
                SelectNum.Add(28);
            }else if ( P >= 29200f ){
                SelectNum.Add(29);
            }
            // Random.Range with int bounds excludes the maximum, so every index in SelectNum can
            // be chosen; from 29200 on the list holds only 29.
            int index= Random.Range(0,SelectNum.Count);
            res = (int)SelectNum[index];
        }
        else
        {
            int MinStepTreasureChestNum = 0;
            // The int upper bound is exclusive, so indices run from 0 to GetUnlockIndex() - 3. For
            // example, an unlock index of 10 gives 0 to 7.
            int MaxStepTreasureChestNum = Base.Instance.GetUnlockIndex() - 2;
            print("无尽模式下:"+MaxStepTreasureChestNum);
            res = Random.Range(MinStepTreasureChestNum,MaxStepTreasureChestNum);
        }

        // res must fall inside Obs; nothing here clamps it.
        return Obs[res];
    }

    /// <summary>
    /// Index 29 is the same prefab Story mode uses from 29200 on.
    /// </summary>
    public GameObject CreateRIP()
    {
        return Obs[29];
    }
}
