/*
 * Plays the game's sounds from Resources: a sound effect from Sounds/SE, after an optional delay,
 * and one looping BGM from Sounds/BGM. PlayBGM and FadeOutBGM lower the playing BGM's volume by
 * fadeSpeedRate each second; PlayBGM then starts the new BGM at full volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    private const string SE_PATH = "Sounds/SE/";
    private const string BGM_PATH = "Sounds/BGM/";

    /// <summary>
    /// Every sound effect shares _seSource, so starting a new one replaces the clip and restarts
    /// the source, cutting off any effect still sounding. Only _bgmSource loops.
    /// </summary>
    private AudioSource _seSource;
    private AudioSource _bgmSource;

    private string _nextBgmNm;          // フェード後に再生するBGM
    private float _fadeSpeedRate;       // 1秒あたりの音量の減り
    private bool _isFadeOut;

    private List<KeyValuePair<string, float>> _delayedSe = new List<KeyValuePair<string, float>>();  // 遅延再生のSEと残り秒数

    protected override void Init()
    {
        _seSource = gameObject.AddComponent<AudioSource>();
        _bgmSource = gameObject.AddComponent<AudioSource>();
        _bgmSource.loop = true;
    }

    void Update()
    {
        // 遅延再生のSE
        for (int i = _delayedSe.Count - 1; i >= 0; i--)
        {
            // Entries are walked from the end so RemoveAt never shifts an unvisited one into
            // place. Each entry loses this frame's time: a 0.3 s delay at 0.1 s frames plays on
            // about the third frame.
            float remaining = _delayedSe[i].Value - Time.deltaTime;
            if (remaining <= 0)
            {
                playSeNow(_delayedSe[i].Key);
                _delayedSe.RemoveAt(i);
            }
            else
            {
                // KeyValuePair is immutable, so the lowered time goes back in as a new pair.
                _delayedSe[i] = new KeyValuePair<string, float>(_delayedSe[i].Key, remaining);
            }
        }

        // BGMのフェードアウト
        if (_isFadeOut)
        {
            // The fade is linear: at a rate of 2, a full-volume BGM reaches zero in 0.5 s.
            _bgmSource.volume -= _fadeSpeedRate * Time.deltaTime;
            if (_bgmSource.volume <= 0)
            {
                _bgmSource.volume = 0;
                _bgmSource.Stop();
                _isFadeOut = false;
                // The BGM that PlayBGM queued starts only once the old one is silent and stopped.
                if (_nextBgmNm != null)
                {
                    playBgmNow(_nextBgmNm);
                    _nextBgmNm = null;
                }
            }
        }
    }

    /// <summary>
    /// SE再生
    /// </summary>
    public void PlaySE(string seNm, float delay = 0.0f)
    {
        // A delay of zero or less plays at once; a positive delay waits in _delayedSe until Update
        // counts it down.
        if (delay > 0)
        {
            _delayedSe.Add(new KeyValuePair<string, float>(seNm, delay));
            return;
        }
        playSeNow(seNm);
    }

    /// <summary>
    /// BGM再生（再生中のBGMはフェードアウトしてから切り替える）
    /// </summary>
    public void PlayBGM(string bgmNm, float fadeSpeedRate)
    {
        InitIfNeeded();
        // With nothing playing there is nothing to fade, so the new BGM starts now. Otherwise it
        // waits in _nextBgmNm until Update ends the fade.
        if (!_bgmSource.isPlaying)
        {
            playBgmNow(bgmNm);
            return;
        }
        _nextBgmNm = bgmNm;
        FadeOutBGM(fadeSpeedRate);
    }

    /// <summary>
    /// BGMフェードアウト
    /// </summary>
    public void FadeOutBGM(float fadeSpeedRate)
    {
        InitIfNeeded();
        _fadeSpeedRate = fadeSpeedRate;
        // A fade runs only over a playing BGM; with none playing this call starts nothing.
        _isFadeOut = _bgmSource.isPlaying;
    }

    private void playBgmNow(string bgmNm)
    {
        _bgmSource.clip = Resources.Load<AudioClip>(BGM_PATH + bgmNm);
        // Restores full volume, which a finished fade leaves at zero.
        _bgmSource.volume = 1.0f;
        _bgmSource.Play();
    }

    private void playSeNow(string seNm)
    {
        InitIfNeeded();
        _seSource.clip = Resources.Load<AudioClip>(SE_PATH + seNm);
        _seSource.Play();
    }
}
