/*
 * Owns one looping AudioSource that plays the background clip and also plays short effect clips on
 * the same source. Music follows the user's music setting at Start and after each change signaled
 * through SolitaireUserData.onMusicSwitchChange. Each Once method plays its clip only while the
 * sound setting is on, whatever the music setting. PlayOneShot effects share the source without
 * replacing its looping clip.
 */
using UnityEngine;

namespace SolitaireGame
{
    public class AudioManager : MonoBehaviour
    {
        public AudioClip backgroundMusic;
        public AudioClip playSuccess;
        public AudioClip playWrongWord;
        public AudioClip playBonus;
        public AudioClip playOnBtn;
        public AudioClip playCorrect;

        private AudioSource _audioSource;


        void Awake()
        {
            _audioSource = gameObject.AddComponent<AudioSource>();
            _audioSource.loop = true;
            _audioSource.volume = 1f;
            // Awake only assigns the clip; nothing plays until Music is called.
            _audioSource.clip = backgroundMusic;

            // The event is accessed through the type, so this manager hears setting changes
            // without holding a user-data reference.
            SolitaireUserData.onMusicSwitchChange += Music;
        }

        void Start()
        {
            // Applies the saved music state at launch, starting or stopping the loop.
            Music(AppMain.Instance.UserData.MusicState);
        }

        /// <summary>
        /// true plays the background loop and false stops it.
        /// </summary>
        public void Music(bool OnOff)
        {
            if (OnOff)
            {
                PlayBGMusic();
            }
            else
            {
                StopBGMusic();
            }
        }

        public void PlayBGMusic()
        {
            _audioSource.Play();
        }

        public void StopBGMusic()
        {
            _audioSource.Stop();
        }

        public void PauseBGMusic()
        {
            _audioSource.Pause();
        }

        public void OnceSuccess()
        {
            
            // Checks SoundState only, so effects still play while the background music is stopped.
            if (AppMain.Instance.UserData.SoundState)
            {
                _audioSource.PlayOneShot(playSuccess);
            }
        }

        public void OnceWrongWord()
		{
            if (AppMain.Instance.UserData.SoundState)
            {
                _audioSource.PlayOneShot(playWrongWord);
            }
        }

        public void OnceBonus()
        {
            if (AppMain.Instance.UserData.SoundState)
            {
                _audioSource.PlayOneShot(playBonus);
            }
        }

        public void OnceOnBtn()
        {
            if (AppMain.Instance.UserData.SoundState)
            {
                _audioSource.PlayOneShot(playOnBtn);
            }
        }

        public void OnceCorrect()
		{
            if (AppMain.Instance.UserData.SoundState)
            {
                _audioSource.PlayOneShot(playCorrect);
            }
        }
    }
}
