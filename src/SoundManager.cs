/*
 * Keeps one music player alive across scene loads and switches its background track by an enum
 * value. The first SoundManager to run Awake becomes the static instance and survives scene
 * changes. Any later copy destroys itself, so scenes reach the music only through
 * SoundManager.soundManager. PlayBgm maps a BGMType to one of the clips assigned in the inspector,
 * plays it on the AudioSource of the same object, and records the choice in the static playingBGM.
 * StopBgm silences the source and clears that record.
 */
using UnityEngine;//必須

/// <summary>
/// Track identifiers passed to PlayBgm. None means that nothing is playing, and no clip is assigned
/// to it.
/// </summary>
public enum BGMType
{
    None,
    Title,
    haru,
    natu,
    aki,
    huyu,
    tanosi,
    otituku,
    otona,
    select,
    battle1,
    battle2,
    battle3,
    battle4,
    battle5,
    battle6,
    battle10,
    battle11,
    battleNyami,
    battleRuru,
    battleAru,
    sleep,
}

public class SoundManager : MonoBehaviour
{
    //　再生するオーディオデータ
    public AudioClip Title;
    public AudioClip haru;
    public AudioClip natu;
    public AudioClip aki;
    public AudioClip huyu;
    public AudioClip EVtanosi;
    public AudioClip EVotituku;
    public AudioClip EVotona;
    public AudioClip select;
    public AudioClip battle1;
    public AudioClip battle2;
    public AudioClip battle3;
    public AudioClip battle4;
    public AudioClip battle5;
    public AudioClip battle6;
    public AudioClip battle10;
    public AudioClip battle11;
    public AudioClip battleNyami;
    public AudioClip battleRuru;
    public AudioClip battleAru;
    public AudioClip sleep;

    // このスクリプトを一つだけにするstatic変数
    public static SoundManager soundManager;

    //　再生中のBGM
    public static BGMType playingBGM;

    /// <summary>
    /// When a scene that holds another SoundManager loads, the new copy is destroyed. The original
    /// object, kept by DontDestroyOnLoad, goes on with its current clip.
    /// </summary>
    void Awake()
    {
        if (soundManager == null)
        {
            soundManager = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlayBgm(BGMType type)
    {
        // Asking for the track already playing does nothing, so reloading a scene does not restart
        // its music. The check uses the static playingBGM, not the AudioSource state.
        if (type != playingBGM)
        {
            playingBGM = type;

            // An AudioSource is required on this same GameObject. The three event tracks tanosi,
            // otituku and otona take their clips from the fields with the EV prefix.
            AudioSource audioSource = GetComponent<AudioSource>();

            if (type == BGMType.Title) audioSource.clip = Title;
            if (type == BGMType.haru) audioSource.clip = haru;
            if (type == BGMType.natu) audioSource.clip = natu;
            if (type == BGMType.aki) audioSource.clip = aki;
            if (type == BGMType.huyu) audioSource.clip = huyu;
            if (type == BGMType.tanosi) audioSource.clip = EVtanosi;
            if (type == BGMType.otituku) audioSource.clip = EVotituku;
            if (type == BGMType.otona) audioSource.clip = EVotona;
            if (type == BGMType.select) audioSource.clip = select;
            if (type == BGMType.battle1) audioSource.clip = battle1;
            if (type == BGMType.battle2) audioSource.clip = battle2;
            if (type == BGMType.battle3) audioSource.clip = battle3;
            if (type == BGMType.battle4) audioSource.clip = battle4;
            if (type == BGMType.battle5) audioSource.clip = battle5;
            if (type == BGMType.battle6) audioSource.clip = battle6;
            if (type == BGMType.battle10) audioSource.clip = battle10;
            if (type == BGMType.battle11) audioSource.clip = battle11;
            if (type == BGMType.battleNyami) audioSource.clip = battleNyami;
            if (type == BGMType.battleRuru) audioSource.clip = battleRuru;
            if (type == BGMType.battleAru) audioSource.clip = battleAru;
            if (type == BGMType.sleep) audioSource.clip = sleep;
            audioSource.Play();
        }
    }

    public void StopBgm()
    {
        GetComponent<AudioSource>().Stop();
        // Resetting the record to None means a later PlayBgm for the track that was just stopped
        // passes the equality check and starts that track again.
        playingBGM = BGMType.None;
    }
}
