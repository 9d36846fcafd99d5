/*
 * Plays sounds and background music on request. Other code sets one of the public is-flags, and
 * the next Update plays the matching clip once and clears that flag. The win sound outranks the
 * three dot sounds, while the button sound is checked on its own. Whenever the music source stops,
 * a new random track is started.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicAndSoundsController : MonoBehaviour {

    public static MusicAndSoundsController instance;
    public AudioSource AudioSourceMusic;
    public AudioSource AudioSourceSounds;

    [SerializeField]
    private AudioClip SoundButton;
    [SerializeField]
    private AudioClip SoundInDot;
    [SerializeField]
    private AudioClip SoundInDotSpecial;
    [SerializeField]
    private AudioClip SoundOutDot;
    [SerializeField]
    private AudioClip SoundWin;
    [SerializeField]
    private List<AudioClip> MusicInGame;
    [HideInInspector]
    public bool isSoundWin;
    [HideInInspector]
    public bool isSoundInDot;
    [HideInInspector]
    public bool isSoundInDotSpecial;
    [HideInInspector]
    public bool isSoundOutDot;
    [HideInInspector]
    public bool isSoundButton;

    private void Awake()
    {
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        // While the win flag is set, the dot flags are left alone this frame, so any that are also
        // set play on the next frame instead.
        if (isSoundWin)
        {
            isSoundWin = false;
            // Volume belongs to the whole source, so when several flags fire in one frame the last
            // value assigned is what stays set.
            AudioSourceSounds.volume = 0.8f;
            AudioSourceSounds.PlayOneShot(SoundWin);
        }
        else
        {
            if (isSoundInDot)
            {
                isSoundInDot = false;
                AudioSourceSounds.volume = 1f;
                AudioSourceSounds.PlayOneShot(SoundInDot);
            }
            if (isSoundInDotSpecial)
            {
                isSoundInDotSpecial = false;
                AudioSourceSounds.volume = 0.8f;
                AudioSourceSounds.PlayOneShot(SoundInDotSpecial);
            }
            if (isSoundOutDot)
            {
                isSoundOutDot = false;
                AudioSourceSounds.volume = 1f;
                AudioSourceSounds.PlayOneShot(SoundOutDot);
            }
        }
        if (isSoundButton)
        {
            isSoundButton = false;
            AudioSourceSounds.volume = 1;
            AudioSourceSounds.PlayOneShot(SoundButton);
        }
        if (!AudioSourceMusic.isPlaying)
        {
            RandomMusicBG();
        }

    }
    private void RandomMusicBG()
    {
        int RandomValue = Random.Range(0, MusicInGame.Count);

        // Rerolls while the pick has the same name as the current clip. With clips A, B and C and
        // A just played, only B or C is accepted. On the first call the clip is null, so any pick
        // passes.
        while (AudioSourceMusic.clip != null && MusicInGame[RandomValue].name == AudioSourceMusic.clip.name)
        {
            RandomValue = Random.Range(0, MusicInGame.Count);
        }
        AudioSourceMusic.clip = MusicInGame[RandomValue];
        AudioSourceMusic.volume = 0.8f;
        AudioSourceMusic.PlayOneShot(MusicInGame[RandomValue]);
    }
}
