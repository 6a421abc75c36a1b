/*
 * Answers two yes/no questions from saved data: whether a saved game can be resumed, and whether
 * the video-ad button should be shown. Each reads the record with key 1 through its own
 * data-access object.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckUtil : MonoBehaviour
{
    public CheckUtil()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
	/// 続きからプレイが可能かどうか判定をする
	/// </summary>
	/// <returns></returns>
	public bool checkContinueData()
    {
        bool flag = false;

        DGameDataAccess accs = new DGameDataAccess();
        List<DGameEntity> ls_d_entity = accs.selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1);

        // Resumable only when a game record exists and its Settei, cast to int, is above 0.
        if (ls_d_entity.Count > 0 && (int)ls_d_entity[0].Settei > 0)
        {
            flag = true;
        }

        return flag;
    }
    /// <summary>
	/// 動画広告ボタン表示判定
	/// </summary>
	/// <returns></returns>
	public bool checkDispAdMovieButton()
    {
        bool flag = false;

        DHistoryAccess accs = new DHistoryAccess();
        List<DHistoryEntity> ls_d_entity = accs.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1);

        // True from game count 6 onward on multiples of 3: 6, 9 and 12 qualify, while 3 and 7 do
        // not.
        if (ls_d_entity.Count > 0 && ls_d_entity[0].PlayGameCount > 5 &&
            ls_d_entity[0].PlayGameCount % 3 == 0)
        {
            flag = true;
        }

        return flag;
    }
}
