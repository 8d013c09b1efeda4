/*
 * Central player for menu and race audio. One-shot effects go through NGUITools.PlaySound and are
 * skipped while GameData.isEffectPaused is set, and each voice line picks a random clip from its
 * array. Menu and race background music use separate AudioSources and respect
 * GameData.isMusicPaused. Race music works as a playlist: Update adds up playing time during a
 * race and, once a clip's length is reached, moves to the next clip, wrapping to the first. Other
 * scripts reach this object through the static instance assigned in Start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioListener audioListner;

    public AudioSource MenuBackGroundMusic;
    public AudioClip[] GameMusics;
    public AudioSource GameBackGroundMusic;

    public AudioClip ButtonClick;
    public AudioClip CountDown;
    public AudioClip CountDownGO;
    public AudioClip ScorllView;
    public AudioClip StartRace;
    public AudioClip UpGrade;
    public AudioClip BuySuccess;
    public AudioClip GameFail;
    public AudioClip GameWin;
    public AudioClip CountDownElimination;
    public AudioClip CountDownEliminationOver;
    public AudioClip Elimination;
    public AudioClip EatGold;
    public AudioClip ButtonBack;

    public AudioClip[] GameWinVoices;
    public AudioClip[] GameFailVoices;
    public AudioClip[] KnockedVoices;
    public AudioClip[] DamageVoices;
    public AudioClip[] StuntVoices;
    public AudioClip[] StartSprintVoices;
    public AudioClip[] UseMissileVoices;


    /// <summary>
    /// Starts true so that Update does not advance the playlist until PlayGameBackGroundMusic or
    /// ResumeGameBackGroundMusic clears it.
    /// </summary>
    bool isGameMusicPaused = true;
    int gameMusicIndex = 0;
    float gameMusicLength;
    /// <summary>
    /// Seconds played of the current race clip, counted by Update; zero means nothing has played
    /// since the last start or stop.
    /// </summary>
    float gameMusicTime = 0;

    void Start()
    {
        isGameMusicPaused = true;
        // instance is assigned only here, so it stays null until this Start has run.
        instance = this;
    }

    void Update()
    {
        // Elapsed time is tracked by hand rather than read from the AudioSource, and it grows only
        // while GameData.isStartToPlay is true.
        if (GameData.isStartToPlay && !isGameMusicPaused)
        {
            gameMusicTime += Time.deltaTime;
            if (gameMusicTime >= gameMusicLength)
            {
                ChangeGameBackGroundMusic();
            }
        }
    }

    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so any index from 0 to Length-1
    /// can be picked; an empty array throws on indexing.
    /// </summary>
    public void PlayGameWinVoices()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(GameWinVoices[Random.Range(0, GameWinVoices.Length)]);
    }

    public void PlayGameFailVoices()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(GameFailVoices[Random.Range(0, GameFailVoices.Length)]);
    }

    public void PlayKnockedVoices()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(KnockedVoices[Random.Range(0, KnockedVoices.Length)]);
    }

    public void PlayDamageVoices()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(DamageVoices[Random.Range(0, DamageVoices.Length)]);
    }

    public void PlayStuntVoices()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(StuntVoices[Random.Range(0, StuntVoices.Length)]);
    }

    public void PlayStartSprintVoices()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(StartSprintVoices[Random.Range(0, StartSprintVoices.Length)]);
    }

    public void PlayUseMissileVoices()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(UseMissileVoices[Random.Range(0, UseMissileVoices.Length)]);
    }
    public void PlayButtonClickEffect()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(ButtonClick);
    }
    public void PlayButtonBack()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(ButtonBack);
    }
    public void PlayCountDown()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(CountDown);
    }
    public void PlayCountDownGO()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(CountDownGO);
    }
    public void PlayScorllView()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(ScorllView);
    }
    /// <summary>
    /// Returns StartRace's length in seconds whether or not the clip was played.
    /// </summary>
    public float PlayStartRace()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(StartRace);
        return StartRace.length;
    }
    public void PlayUpGrade()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(UpGrade);
    }
    public void PlayBuySuccess()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(BuySuccess);
    }
    public void PlayGameFail()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(GameFail);
    }
    public void PlayGameWin()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(GameWin);
    }
    public void PlayCountDownElimination()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(CountDownElimination);
    }
    public void PlayCountDownEliminationOver()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(CountDownEliminationOver);
    }
    public void PlayElimination()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(Elimination);
    }
    public void PlayEatGold()
    {
        if (!GameData.isEffectPaused)
            NGUITools.PlaySound(EatGold);
    }

    /// <summary>
    /// Play and resume return early while music is muted; pause and stop have no such check.
    /// </summary>
    public void PlayMenuBackGroundMusic()
    {
        if (GameData.isMusicPaused)
            return;
        MenuBackGroundMusic.Play();
    }
    public void PauseMenuBackGroundMusic()
    {
        MenuBackGroundMusic.Pause();
    }
    public void StopMenuBackGroundMusic()
    {
        MenuBackGroundMusic.Stop();
    }
    public void ResumeMenuBackGroundMusic()
    {
        if(GameData.isMusicPaused)
            return;
        MenuBackGroundMusic.Play();
    }
    public void PlayGameBackGroundMusic()
    {
        if (GameData.isMusicPaused)
            return;
        isGameMusicPaused = false;
        // Starts on a random clip: with 3 clips, Range(0, 3) gives 0, 1 or 2, and
        // ChangeGameBackGroundMusic continues in order from there.
        gameMusicIndex = UnityEngine.Random.Range(0, GameMusics.Length);
        GameBackGroundMusic.clip = GameMusics[gameMusicIndex];
        GameBackGroundMusic.Play();
        gameMusicTime = 0;
        gameMusicLength = GameMusics[gameMusicIndex].length;
    }
    void ChangeGameBackGroundMusic()
    {
        gameMusicIndex++;
        // Wraps around: with 3 clips, index 2 becomes 3 and then resets to 0.
        if (gameMusicIndex > GameMusics.Length - 1)
        {
            gameMusicIndex = 0;
        }

        GameBackGroundMusic.clip = GameMusics[gameMusicIndex];
        GameBackGroundMusic.Play();
        gameMusicTime = 0;
        gameMusicLength = GameMusics[gameMusicIndex].length;
    }
    /// <summary>
    /// Pause keeps gameMusicTime, so Resume continues the same clip; Stop zeroes it, so Resume
    /// picks a new random clip instead.
    /// </summary>
    public void PauseGameBackGroundMusic()
    {
        isGameMusicPaused = true;
        GameBackGroundMusic.Pause();
    }
    public void StopGameBackGroundMusic()
    {
        isGameMusicPaused = true;
        gameMusicTime = 0;
        GameBackGroundMusic.Stop();

    }
    public void ResumeGameBackGroundMusic()
    {
        if (GameData.isMusicPaused)
            return;
        isGameMusicPaused = false;
        // A time above zero means a clip was interrupted partway, so it is played on the same
        // source; otherwise a new random clip is started.
        if (gameMusicTime > 0)
            GameBackGroundMusic.Play();
        else
            PlayGameBackGroundMusic();
    }

    /// <summary>
    /// Toggling the AudioListener changes whether the scene's audio is heard, without touching the
    /// music flags kept here.
    /// </summary>
    public void OpenListener()
    {
        audioListner.enabled = true;
    }
    public void CloseListener()
    {
        audioListner.enabled = false;
    }
}
