/*
 * Drives the game's audio through AudioMixer exposed parameters and one AudioSource on the same
 * GameObject. Init restores the saved music and sound levels, starts the menu track and fades the
 * master level in. A track change fades master out, swaps the clip while it is quiet, then fades
 * back in. SetMixerVolume maps slider values in PlayerPrefs to decibels, while the end-game and
 * engine helpers tween the music and engine parameters directly with LeanTween. The vol field
 * links EndGamePlayMusic to StartGamePlayMusic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public SoundsManager _SoundsManager;
    public AudioClip gameplayAudioClip;
    public AudioClip menuAudioClip;
    public AudioMixerGroup masterMixer;
    public AudioMixerGroup soundMixer;
    public AudioMixerGroup musicMixer;
    public AudioMixerGroup engineMainMixer;
    public AudioMixerGroup reverblevelMixer;
    public AudioMixerGroup crashMixer;

    float vol;
    float engineVolume;

    /// <summary>
    /// Lower bound for slider mapping and the floor of every fade; maxAudioValue is the master
    /// level after a fade-in.
    /// </summary>
    float minAudioValue = -40;
    float maxAudioValue = 17;

    float maxSoundValue = -5;
    float maxMusicValue = -25;
    float maxEngineVolume = -2;

    float timeLoud = .5f;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
    public void Init()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so on a first run both levels map to
        // -80 until the player sets them.
        OnChangeMusicVolume(PlayerPrefs.GetFloat("musicVolume"));
        OnChangeSoundVolume(PlayerPrefs.GetFloat("soundVolume"));
        PlayMusic(typeClip.menu);

        LeanTween.value(gameObject, LoudMasterMixer, minAudioValue, maxAudioValue, timeLoud).setEase(LeanTweenType.easeInOutSine);
    }
    public void PlayMusic(typeClip _clip)
    {
        switch (_clip)
        {
            case typeClip.menu:
                GetComponent<AudioSource>().clip = menuAudioClip;
                GetComponent<AudioSource>().Play();

                break;
            case typeClip.level:
                GetComponent<AudioSource>().clip = gameplayAudioClip;
                GetComponent<AudioSource>().Play();
                break;
        }
    }

    public void SaveVolume(float _musicVolume, float _soundVolume)
    {
        PlayerPrefs.SetFloat("soundVolume", _soundVolume);
        PlayerPrefs.SetFloat("musicVolume", _musicVolume);
    }

    public void EndGamePlayMusic(float timeFading)
    {
        // Saves the current music level into vol so StartGamePlayMusic can fade back to it; before
        // this runs, vol is 0.
        musicMixer.audioMixer.GetFloat("musicVolume", out vol);
        LeanTween.value(gameObject, LoudAllMusic, vol, minAudioValue, timeFading);
    }
    public void StartGamePlayMusic(float timeFading)
    {
        LeanTween.value(gameObject, LoudAllMusic, minAudioValue, vol, timeFading);
    }

    public void ChangeTrackWithLoud(typeClip _type)
    {
        StartCoroutine(IE_ChangeTrackWithLoud(_type));
    }
    IEnumerator IE_ChangeTrackWithLoud(typeClip _type)
    {
        // Waiting timeLoud, the same length as the fade-out, makes the clip swap happen once
        // master has reached minAudioValue.
        LeanTween.value(gameObject, LoudMasterMixer, maxAudioValue, minAudioValue, timeLoud).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(timeLoud);
        PlayMusic(_type);
        LeanTween.value(gameObject, LoudMasterMixer, minAudioValue, maxAudioValue, timeLoud).setEase(LeanTweenType.easeInOutSine);

    }
    public void OnChangeMusicVolume(float _musicVolume)
    {

        musicMixer.audioMixer.SetFloat("musicVolume", SetMixerVolume(_musicVolume, minAudioValue, maxMusicValue));
        PlayerPrefs.SetFloat("musicVolume", _musicVolume);
    }

    public void OnChangeSoundVolume(float _soundVolume)
    {
        soundMixer.audioMixer.SetFloat("soundVolume", SetMixerVolume(_soundVolume, minAudioValue, maxSoundValue));
        PlayerPrefs.SetFloat("soundVolume", _soundVolume);
    }
    /// <summary>
    /// Maps a slider value linearly onto min..max, where 1 gives max and 0 gives min; values below
    /// 0.05 are forced to -80. Example for music (min -40, max -25, dif 15): 0.5 gives 0.5*15 - 15
    /// - 25 = -32.5.
    /// </summary>
    float SetMixerVolume(float _volume, float min, float max)
    {
        float c = 0;
        float dif = max - min;

        c = _volume * dif - dif + max;
        if (_volume < .05f)
        {
            c = -80;
        }
        return c;
    }
    void LoudMasterMixer(float _val)
    {
        masterMixer.audioMixer.SetFloat("masterVolume", _val);
    }
    void LoudAllMusic(float _val)
    {
        musicMixer.audioMixer.SetFloat("musicVolume", _val);
    }
    void LoudEngine(float _val)
    {
        engineMainMixer.audioMixer.SetFloat("engineVolume", _val);
    }
    public void DisableEngineSound(float timeFading)
    {
        engineMainMixer.audioMixer.GetFloat("engineVolume", out engineVolume);
        // Starts from the mixer's current engine level so the fade has no jump; EnableEngineVolume
        // later sets it straight back to maxEngineVolume.
        LeanTween.value(gameObject, LoudEngine, engineVolume, -80, timeFading);
    }
    public void EnableEngineVolume()
    {
        engineMainMixer.audioMixer.SetFloat("engineVolume", maxEngineVolume);
    }
}
