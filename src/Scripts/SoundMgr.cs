/*
 * Plays sound through the AudioSource on the same GameObject, which is fetched in Start.
 * PlayDanceSound resolves a path and requests the clip from RedyResLoad, then plays it with
 * PlayOneShot or logs the failure.
 */
using UnityEngine;

/// <summary>
/// 音频管理器
/// </summary>
public class SoundMgr : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip sndDance;

    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// These methods are private, so they can be reached only by name, for example through
    /// SendMessage.
    /// </summary>
    private void PlayDanceSound()
    {
        string sndUrl = Singleton<ResPathMgr>.Instance.GetResPathAuto(ResourceSceneType.Game_Demo_1001_Sound, "ani_dance30");

        SingletonMonoRes<RedyResLoad>.Instance.ReqAudio(sndUrl, "ani_dance30",
           (AudioClip tempAudio) =>
           {
               audioSource.PlayOneShot(tempAudio);
           },
           () =>
           {
               Logger.LogError(">>>ReqAudio 失败：" + sndUrl);
           }
        );
    }

    private void SetVolume(float _volume)
    {
        audioSource.volume = _volume;
    }

    private void StopSound()
    {
        audioSource.Stop();
    }
}
