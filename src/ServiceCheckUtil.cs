/*
 * Answers feature questions from stored service rows. Each public method asks the MServiceAccess
 * created in Awake for the rows of one type, or of one type and sub type, then reads OpenFlg and
 * ServiceValue. The flag checks look only at the first row returned. The plus-game count sums
 * every open row, the rate takes the smallest open value and the close setting takes the largest.
 * Nothing is cached, so every call queries again, and calling a getter before Awake has run would
 * hit a null accessor.
 */
using UnityEngine;

public class ServiceCheckUtil : MonoBehaviour {

  /// <summary>
  /// Created once in Awake and shared by every getter; nothing else in this class assigns it.
  /// </summary>
  private MServiceAccess _mServiceAccs;

	// Use this for initialization
	void Awake () {
    _mServiceAccs = new MServiceAccess();
  }
	
	void Start () {
	}

  void Update () {
  }

  //プラスゲーム数の取得
  public int getPlusGameCount() {

    // Stays 0 when no rows come back or none of them is open.
    int plusCount = 0;

    //サービス状態からプラスゲーム数取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,2,0,0);
    // Every open row adds its value, so open rows of 3 and 5 plus a closed row of 4 give 8.
    for(int i =0 ;i < mList.Count;i++){
      if(mList[i].OpenFlg == 1){
        plusCount += mList[i].ServiceValue;
      }
    }

    return plusCount;
  }

  //オートプレイ機能の取得
  public bool checkAutoPlayOpen() {

    bool retFlg = false;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,12,0,0);
    // Only the first row decides; an empty list leaves the feature off rather than throwing.
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      retFlg = true;
    }

    return retFlg;
  }

  //解析リンクボタンの取得
  //→エディタから解析リンクインスタンスのOnOff切り替える
  public bool checkKaisekOpen(int kaisekiPage) {

    bool retFlg = false;
    System.Collections.Generic.List<MServiceEntity> mList = new System.Collections.Generic.List<MServiceEntity>();

    //サービス状態から取得
    switch(kaisekiPage) {
      // Pages 1 and 2 are on without any query. Pages 3 to 5 read sub types 1 to 3 of type 17, and
      // any other page number falls through to false.
      case 1: //TopPage
        retFlg = true;
        break;
      case 2: //NearMissImagePlayer
        retFlg = true;
        break;
      case 3: //CountDay
        mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_SUB_TYPE, 17,1,0);
        if(mList.Count > 0 && mList[0].OpenFlg == 1){
          retFlg = true;
        }
        break;
      case 4: //CountAll
        mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_SUB_TYPE, 17,2,0);
        if(mList.Count > 0 && mList[0].OpenFlg == 1){
          retFlg = true;
        }
        break;
      case 5: //ChouseiMenu
        mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_SUB_TYPE, 17,3,0);
        if(mList.Count > 0 && mList[0].OpenFlg == 1){
            retFlg = true;
        }
        break;
    }

    return retFlg;
  }

  //ボーナス小役回数表示の取得
  public bool checkDispBonusKoyakuCount() {

    bool retFlg = false;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,6,0,0);
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      retFlg = true;
    }
    return retFlg;
  }

  //REGからBIG以外を引く
  public bool checkPlusRegBonusGame() {

    bool retFlg = false;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,10,0,0);
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      retFlg = true;
    }

    return retFlg;
  }

  // BIGのゲーム数増加の取得
  public int getPlusBigBonusGame() {
    int count = 0;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_SUB_TYPE,11,1,0);
    // Returns the first row's value only when that row is open, so a closed or missing row means 0
    // extra games.
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      count = mList[0].ServiceValue;
    }

    return count;
  }

  // 疑似BIGのゲーム数増加の取得
  public int getPlusSBigBonusGame() {
    int count = 0;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_SUB_TYPE,11,2,0);
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      count = mList[0].ServiceValue;
    }

    return count;
  }

  // ゲーム中の設定キートリガー
  public bool checkOpenSetteiInGame() {
    bool retFlg = false;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,7,0,0);
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      retFlg = true;
    }
    return retFlg;
  }

  // 精算中の設定キートリガー
  public bool checkOpenSetteiInSeisan() {
    bool retFlg = false;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,8,0,0);
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      retFlg = true;
    }
    return retFlg;
  }

  // 払出し率の取得
  public int checkConversionRate() {
    // Starting at 10 makes it the default when no row is open and also a ceiling, since an open
    // value above 10 never replaces it.
    int retVal = 10;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,9,0,0);
    // Keeps the smallest open value: open rows of 8 and 6 with a closed row of 3 give 6.
    for(int i=0;i<mList.Count;i++){
      if(mList.Count > 0 && mList[i].OpenFlg == 1){
        if(mList[i].ServiceValue < retVal){
          retVal = mList[i].ServiceValue;
        }
      }
    }
    return retVal;
  }

  /*----- 1推測対応 -----*/
  // オートスピードアップ機能の取得
  public bool checkAutoSpeedUp() {
    bool ret_flg = false;
    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,14,0,0);
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      ret_flg = true;
    }
    return ret_flg;
  }

  //強制終了時の設定変更の取得
  public int checkCloseSettei() {

    // Returns 0 when nothing is open, and a negative value can never be picked.
    int settingNum = 0;

    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,3,0,0);
    // Keeps the largest open value: open rows of 2 and 4 give 4, whatever their order.
    for(int i=0;i<mList.Count;i++) {
      if(mList.Count > 0 && mList[i].OpenFlg == 1 && settingNum < mList[i].ServiceValue){
        settingNum = mList[i].ServiceValue;
      }
    }
    return settingNum;
  }

  // 即BIGスタートの取得
  public bool checkHighModeStart() {
    bool retFlg = false;
    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,15,0,0);
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      retFlg = true;
    }
    return retFlg;
  }
  // 打刻時サウンド停止の取得
  public bool checkCloseAdAll() {
    bool retFlg = false;
    //サービス状態から取得
    System.Collections.Generic.List<MServiceEntity> mList = _mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE,19,0,0);
    if(mList.Count > 0 && mList[0].OpenFlg == 1){
      retFlg = true;
    }
    return retFlg;
  }

}
