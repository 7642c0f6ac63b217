using UnityEngine;

/// <summary>
/// Holds clips only. Other classes read them, for example sliderPanel in the level list.
/// </summary>
public class MainSoundManager : MonoBehaviour
{
    public AudioClip[] keyboard;
    public AudioClip[] keyboardTrue;
    public AudioClip[] keyboardCancel;
    public AudioClip[] wordIsWrong;
    public AudioClip[] findAllWords;
    public AudioClip[] sliderPanel;
    public AudioClip menuAudio;
    public AudioClip[] allLevelAudio;
    public AudioClip bossWordsAudio;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
