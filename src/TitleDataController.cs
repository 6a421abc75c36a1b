/*
 * Reads and writes local game data for the title scene through data access classes. It reports
 * whether any achievement row exists and sets the gold to a debug value. It also draws a setting
 * level from 1 to 6: a weighted draw after a completed ad movie, or otherwise a draw whose range
 * comes from unlocked service entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleDataController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 動画を等を観たあとの設定を取得
    private LocalData.SETTEI getSettei()
    {
        // Starts from level 1. This result remains when no ad has been completed and no service
        // row is open.
        LocalData.SETTEI retSettei = LocalData.SETTEI.SETTEI_1;

        int value = 1;

        // PlayerPrefs.GetInt returns 0 for a missing key, so without the saved flag this takes the
        // service-based branch.
        if (PlayerPrefs.GetInt("AdMoviePlayComp") != 0)
        {
            //ベースからの抽選(終盤寄せ)
            int randValue = UnityEngine.Random.Range(0, 100);

            // Random.Range(0, 100) returns 0 to 99. Values 35 to 99 (65 of them) give 5, and 0 to
            // 34 (35 of them) give 6.
            if (randValue >= 35)
            {
                value = 5;
            }
            else
            {
                value = 6;
            }
        }
        else
        {
            // 特殊プレイ有無チェック
            MServiceAccess mServiceAccess = new MServiceAccess();
            // Service rows of type 3 are examined. Each open row overwrites value, so the last
            // open row in the list decides the result.
            List<MServiceEntity> mServiceEntityList = mServiceAccess.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE, 3, 0, 0);

            for (int i = 0; i < mServiceEntityList.Count; i++)
            {
                if (mServiceEntityList[i].OpenFlg != 0)
                {
                    switch (mServiceEntityList[i].ServiceValue)
                    {
                        case 1: // 低ドライブ
                            // Integer Random.Range excludes its maximum. Range(0, 5) + 2 therefore
                            // gives 2 to 6, and the cases below give 3 to 6, 4 to 6, 5 to 6 and a
                            // fixed 6. The default gives 1 to 6.
                            value = UnityEngine.Random.Range(0, 5) + 2;
                            break;
                        case 2: // 中ドライブ
                            value = UnityEngine.Random.Range(0, 4) + 3;
                            break;
                        case 3: // 中高ドライブ
                            value = UnityEngine.Random.Range(0, 3) + 4;
                            break;
                        case 4:
                            value = UnityEngine.Random.Range(0, 2) + 5;
                            break;
                        case 5:
                            value = 6;
                            break;
                        default:
                            // ベースからの抽選（ここで抽選）
                            value = UnityEngine.Random.Range(0, 6) + 1;
                            break;
                    }
                }
            }

        }

        // Maps the number 1 to 6 onto the matching SETTEI value. Every path above yields a value
        // in that range.
        switch (value)
        {
            case 1:
                retSettei = LocalData.SETTEI.SETTEI_1;
                break;
            case 2:
                retSettei = LocalData.SETTEI.SETTEI_2;
                break;
            case 3:
                retSettei = LocalData.SETTEI.SETTEI_3;
                break;
            case 4:
                retSettei = LocalData.SETTEI.SETTEI_4;
                break;
            case 5:
                retSettei = LocalData.SETTEI.SETTEI_5;
                break;
            case 6:
                retSettei = LocalData.SETTEI.SETTEI_6;
                break;
        }

        return retSettei;
    }

    // 達成状況有無チェック
    public bool checkCompAchievement()
    {
        DAchievementAccess achievementAccess = new DAchievementAccess();
        // Selects every achievement row and returns true when at least one exists.
        List<DAchievementEntity> dAchievementEntityList = achievementAccess.selectData(DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_ALL, 0, 0, 0);

        if (dAchievementEntityList.Count > 0)
        {
            // 存在するので達成しているものがある
            return true;
        }
        else
        {
            // 存在しないので達成しているものがない
            return false;
        }
    }

    // デバッグ関係
    public void debugGoldMax()
    {
        DGameDataAccess gameDataAccess = new DGameDataAccess();
        // Sets the current-gold field of game row key 1 to 999999.
        gameDataAccess.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_CURRENT_GOLD, 1, 999999);
    }
}
