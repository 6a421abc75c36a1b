/*
 * Gives each component type T one shared instance. The first read of Instance searches the scene
 * for a T, caches it in a static field and runs its Init once through InitIfNeeded.
 * MonoBehaviourWithInit keeps the flag that limits Init to a single run. The sealed Awake logs an
 * error when a second T wakes while another is cached.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's == null is also true for a destroyed object, so a cached instance destroyed
            // with its scene triggers a new search.
            if (_instance == null)
            {
                // FindObjectOfTypeはComponentを継承したクラスのみ対象
                // 指定した型のインスタンスを1つだけ探すため重い
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    Debug.LogError(typeof(T) + " is nothing");
                }
                else
                {
                    _instance.InitIfNeeded();
                }
            }
            return _instance;
        }
    }

    protected sealed override void Awake()
    {
        // Reading Instance here may perform the search itself; if the search finds this object, no
        // error is logged.
        if (this != Instance)
        {
            Debug.LogError(typeof(T) + " is duplicated");
        }
    }
}

// MonoBehaviourはAwake()よりも前にインスタンスにアクセスする可能性があるのでAwake()はこのクラスには使わない
public class MonoBehaviourWithInit : MonoBehaviour
{
    private bool _isInitialized;        // 一度初期化処理を行ったかどうか

    // 初回アクセス時に1度だけ初期化処理を行う
    public void InitIfNeeded()
    {
        if (_isInitialized)
        {
            return;
        }

        Init();
        // The flag is set only after Init returns, so if Init throws, the next InitIfNeeded call
        // runs it again.
        _isInitialized = true;
    }

    // 初回アクセス時に行う初期化処理
    protected virtual void Init()
    {

    }

    // 派生クラスでオーバーライドするためにvirtualを宣言
    // Instanceにアクセスされる前に一度だけ行いたい場合はInit()を使う
    protected virtual void Awake()
    {

    }
}
