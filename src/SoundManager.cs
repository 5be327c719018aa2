/*
 * Plays and stops the game music on an AudioSource that Awake adds to the persistent singleton, so
 * it outlives scene loads.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public class SoundManager : PersistentSingleton<SoundManager>
    {
        AudioSource music;

        void Awake()
        {
            music = gameObject.AddComponent<AudioSource>();
        }

        public void playMusic()
        {
            music.Play();
        }

        public void stopMusic()
        {
            music.Stop();
        }
    }
}
