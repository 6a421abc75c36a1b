/*
 * Loads the clear, segment-digit, segment-off and wait-gauge sprites from Resources once in Awake,
 * then hands them out by number. Any number out of range gets a fallback sprite instead of an
 * index error. Result digits are not loaded in Awake, so initResultNum has to run before
 * getResultNum can serve a digit.
 */
using UnityEngine;

//管理クラス

public class SpriteCache : MonoBehaviour {

  public Sprite   sprtClear;
  public Sprite[] sprtSeg;
  public Sprite   sprtSegOff;
  public Sprite[] sprtResultNum;
  public Sprite[] sprtWaitGage;

	// Use this for initialization
	void Awake () {
    //ロードしに行く
    initClear();
    // Fills sprtSeg with SegW_0 to SegW_9, so each array index equals the digit it shows.
    initSeg();
    initWaitGage();
	}

  /*
	* 初期処理を行います
	*/
	// Use this for initialization
	void Start () {
	}

	/*
	* 毎レンダリング時に更新処理を実施します
	*/
	// Update is called once per frame
	void Update () {
	}

  private void initClear(){
    string strDir = "Images/Color/";
    string strFileName = string.Empty;
    strFileName = strDir + "Clear";
    sprtClear =  (Sprite)Resources.Load<Sprite>(strFileName);
  }

  private void initSeg(){
    string strDir = "Images/Num/SegNum/";
    string strFileName = string.Empty;
    sprtSeg = new Sprite[10];//初期化
    //配列の時はこれでいいっぽい
    for (var i = 0; i < 10; i++) {
      strFileName = strDir + "SegW_"+i;
      sprtSeg[i] = (Sprite)Resources.Load<Sprite>(strFileName);
    }
    sprtSegOff = (Sprite)Resources.Load<Sprite>(strDir + "SegOff");

  }

  public Sprite getSegSprite(int num){
    Sprite sprite = null;
    // Anything outside 0 to 9, such as -1 or 10, gets the off segment instead of throwing.
    if(num >= 0 && num < 10){
      sprite = sprtSeg[num];
    }else{
      //何かそれ以外が来たらセグオフにする
      sprite = sprtSegOff;
    }
    return sprite;
  }

  public void initResultNum(){
    string strDir = "Images/Num/SeisanNum/";
    string strFileName = string.Empty;
    // A fresh array is built on each call, so calling this again reloads all ten sprites.
    sprtResultNum = new Sprite[10];//初期化

    for (var i = 0; i < 10; i++) {
      strFileName = strDir + "SeisanNum"+i;
      sprtResultNum[i] = (Sprite)Resources.Load<Sprite>(strFileName);
    }
  }
  private void initWaitGage(){
    string strDir = "Images/WaitGage/";
    string strFileName = string.Empty;
    sprtWaitGage = new Sprite[12];//初期化
    for (var i = 0; i < 12; i++) {
      // File names are numbered from 1, so slot 0 holds WaitGage1 and slot 11 holds WaitGage12.
      strFileName = strDir + "WaitGage" + ( i + 1 ) ;
      sprtWaitGage[i] = (Sprite)Resources.Load<Sprite>(strFileName);
    }
  }
  
  public Sprite getResultNum(int num){
    Sprite sprite = null;
    if(num >= 0 && num < 10){
      sprite = sprtResultNum[num];
    }else{
      sprite = sprtClear;
    }
    return sprite;
  }
  
  public Sprite getWaitGage(int num){
    Sprite sprite = null;
    // Takes a 1-based gauge step: 1 reads slot 0 and 12 reads slot 11, while 0 or 13 gives the
    // clear sprite.
    if(num > 0 && num <= 12){
      sprite = sprtWaitGage[num -1 ];
    }else{
      sprite = sprtClear;
    }
    return sprite;
  }

}
