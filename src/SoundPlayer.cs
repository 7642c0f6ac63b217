/*
 * Plays music from one object that Awake keeps across scene loads. Each Update checks
 * GameManager.musicLaunch and clears it once it is set. musicType then picks the clip before
 * playing: 0 gives the menu track, 1 gives the sector track at musicID, and any other value gives
 * the boss track.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer _sndPlayer;
    public AudioSource musicPanel;

    private void Awake()
    {
        _sndPlayer = this;
        musicPanel = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        if (GameManager.musicLaunch)
        {
            GameManager.musicLaunch = false;
            MainSoundManager sManager = GameManager._gManager.mSFXManager;

            if (GameManager.musicType == 0)
            {
                musicPanel.clip = sManager.menuAudio;
            }
            else if (GameManager.musicType == 1)
            {
                musicPanel.clip = sManager.allLevelAudio[GameManager.musicID];
            }
            else
            {
                musicPanel.clip = sManager.bossWordsAudio;
            }

            musicPanel.Play();
        }
    }
}
