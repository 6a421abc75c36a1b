/*
 * Stand-in for the Adfurikun ad utilities: no ad service is reached. The reward movie is
 * prepared when the utility wakes; playing it prints, reports StartPlaying then FinishedPlaying
 * to the object given to setMovieRewardSrcObject, and leaves it unprepared until it is
 * initialized again. The banner only keeps whether it is shown.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

    public string appID = "movie-reward";
    private bool _prepared;
    private GameObject _srcObject;

    void Awake() { initializeMovieReward(); }

    public void initializeMovieReward() { _prepared = true; }
    public bool isPreparedMovieReward() { return _prepared; }
    public void setMovieRewardSrcObject(GameObject obj) { _srcObject = obj; }

    public void playMovieReward()
    {
        if (!_prepared) return;
        _prepared = false;
        Console.WriteLine("[Adfurikun] reward movie played");
        report(ADF_MovieStatus.StartPlaying);
        report(ADF_MovieStatus.FinishedPlaying);
    }

    private void report(ADF_MovieStatus status)
    {
        if (_srcObject) _srcObject.SendMessage("MovieRewardCallback", new ArrayList { (int)status, appID, string.Empty });
    }
}

public class AdfurikunUtility
{
    public class BannerAd { public bool visible = true; }

    public static readonly AdfurikunUtility instance = new AdfurikunUtility();
    public BannerAd[] bannerAd = { new BannerAd() };

    public void hideBannerAd(int index)
    {
        bannerAd[index].visible = false;
        Console.WriteLine("[Adfurikun] banner " + index + " hidden");
    }
}
