using UnityEngine;

/// <summary>
/// Plays the music and the one-shot effects, each only while Constants has it switched on.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioSource effectSource;

    public AudioClip menuMusic;
    public AudioClip ingameMusic;
    public AudioClip buttonSound;
    public AudioClip gameOverSound;
    public AudioClip levelCompleteSound;
    public AudioClip typeWriterSound;
    // One objective voice per level, 0-based.
    public AudioClip[] levelObjectiveSounds;

    public void MenuMusicPlay()
    {
        PlayMusic(menuMusic);
    }

    public void IngameMusicPlay()
    {
        PlayMusic(ingameMusic);
    }

    void PlayMusic(AudioClip clip)
    {
        if (Constants.isMusicOn())
        {
            musicSource.clip = clip;
            musicSource.Play();
        }
    }

    //Music switched off in Options, or a level starting before its objective voice
    public void StopMusicCheck()
    {
        musicSource.Stop();
    }

    public void ButtonSoundPlay()
    {
        PlayEffect(buttonSound);
    }

    public void GameOverSound()
    {
        PlayEffect(gameOverSound);
    }

    public void LevelCompleteSound()
    {
        PlayEffect(levelCompleteSound);
    }

    public void TypeWriterSound()
    {
        PlayEffect(typeWriterSound);
    }

    public void LevelObjectiveSound(int levelIndex)
    {
        PlayEffect(levelObjectiveSounds[levelIndex]);
    }

    void PlayEffect(AudioClip clip)
    {
        if (Constants.isSoundOn())
            effectSource.PlayOneShot(clip);
    }
}
