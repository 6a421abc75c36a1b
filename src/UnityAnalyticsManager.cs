/*
 * Keeps one analytics sender alive across scene loads and sends named custom events to Unity
 * Analytics. Awake fills the event name table and then removes this component unless it is the
 * cached Instance. Start also checks the static created flag, so only the first manager to start
 * keeps its game object. sendCustomEvent looks up an event's name by subtracting one from its enum
 * value.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsManager : SingletonMonoBehaviour<UnityAnalyticsManager> {

    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; only the first Start
    /// call sets it.
    /// </summary>
    private static bool created = false;

    // カスタムイベント
    public enum EVENT_TYPE {
        NONE = 0,
        FIRST_GAME_PLAY = 1, 
        GAME_PLAY_10, 
        GAME_PLAY_20, 
        GAME_PLAY_30, 
        GAME_PLAY_50, 
        GAME_PLAY_100, 
        GAME_PLAY_150, 
        GAME_PLAY_200,
        COMP_SERVICE_RANK_1, 
        COMP_SERVICE_RANK_2, 
        COMP_SERVICE_RANK_3, 
        COMP_SERVICE_RANK_4
    };
    string[] eventNm;

    void Awake() {
        // Filled before the duplicate check, so every instance has a complete name table.
        initEventNm();    // イベント型名称の初期化
        if (this != Instance) {
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        // 未作成の場合のみ、情報を作成する
        if (!created) {
            DontDestroyOnLoad(this);
            created = true;
        } else {
            Destroy(gameObject);
        }
    }

    void Update() {
        
    }

    /// <summary>
    /// イベント型に対応する名称を初期化
    /// </summary>
    private void initEventNm() {
        // Index i holds the name for enum value i + 1. For example, GAME_PLAY_10 has value 2 and
        // is stored at index 1. The names must stay in the same order as EVENT_TYPE.
        int maxEvent = 12;
        eventNm = new string[maxEvent];
        for (int i = 0; i < maxEvent; i++) {
            switch (i + 1) {
                case 1:  eventNm[i] = "FIRST_GAME_PLAY"; break;
                case 2:  eventNm[i] = "GAME_PLAY_10"; break;
                case 3:  eventNm[i] = "GAME_PLAY_20"; break;
                case 4:  eventNm[i] = "GAME_PLAY_30"; break;
                case 5:  eventNm[i] = "GAME_PLAY_50"; break;
                case 6:  eventNm[i] = "GAME_PLAY_100"; break;
                case 7:  eventNm[i] = "GAME_PLAY_150"; break;
                case 8:  eventNm[i] = "GAME_PLAY_200"; break;
                case 9:  eventNm[i] = "COMP_SERVICE_RANK_1"; break;
                case 10: eventNm[i] = "COMP_SERVICE_RANK_2"; break;
                case 11: eventNm[i] = "COMP_SERVICE_RANK_3"; break;
                case 12: eventNm[i] = "COMP_SERVICE_RANK_4"; break;
                default: eventNm[i] = "???"; break;
            }
        }
    }

    /// <summary>
    /// UA カスタムイベント送信
    /// </summary>
    public void sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE eventType) {
        // 送信
        string eventNm = this.eventNm[(int)eventType - 1];
        // The event is sent under the enum member's name as a string, with no extra parameters.
        Analytics.CustomEvent(eventNm);
    }
}
