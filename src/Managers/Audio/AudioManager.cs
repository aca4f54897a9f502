/*
 * Loads sound effects and songs under fixed folder prefixes and plays them by the same short name.
 * Sounds are wrapped in Sound objects that limit how often and how many instances play at once.
 * Songs go through the static MediaPlayer, which is set to repeat on construction and whose volume
 * follows SetMusicVolume. AddSound or AddMusic must run before the matching play call, since play
 * ignores names not yet registered. UnloadContent stops music, disposes live sound instances and
 * empties both registries.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace BririNix.Managers.Audio
{
    public class AudioManager
    {
        ContentManager content;
        private bool isSoundOn = true;
        private bool isMusicOn = true;
        private string musicPath = @"Music\";
        private string soundPath = @"Sounds\";
        Dictionary<string, Sound> sounds = new Dictionary<string, Sound>();
        Dictionary<string, Song> musics = new Dictionary<string, Song>();
        private string currentSongName = string.Empty;

        public AudioManager(ContentManager content)
        {
            this.content = content;
            MediaPlayer.IsRepeating = true;
        }

        private float MusicVolume = 1.0f;
        private float SoundVolume = 1.0f;
        public void SetMusicVolume(float volume)
        {
            // Applied to MediaPlayer at once; sound volume, by contrast, only reaches instances
            // created by later PlaySound calls.
            MediaPlayer.Volume = MusicVolume = volume;
        }

        public void SetSoundVolume(float volume)
        {
            SoundVolume = volume;
        }

        public float GetSoundVolume()
        {
            return SoundVolume;
        }

        public float GetMusicVolume()
        {
            return MusicVolume;
        }
        public void AddSound(string name)
        {
            var uniteName = soundPath +  name;
            var soundEffect = content.Load<SoundEffect>(uniteName);
            // The effect's Name is overwritten with the prefixed path so its key matches the one
            // PlaySound builds; adding the same name twice loads it again but keeps the first
            // entry.
            soundEffect.Name = uniteName;
            if (!sounds.ContainsKey(soundEffect.Name))
            {
                sounds.Add(soundEffect.Name, new Sound(soundEffect));
            }
        }

        public void AddMusic(string name)
        {
            var uniteName = musicPath+name;
            Song song = content.Load<Song>(uniteName);
            if (!musics.ContainsKey(uniteName))
            {
                musics.Add(uniteName, song);
            }
        }

        internal void UnloadContent()
        {
            StopMusic();
            foreach (var sound in sounds.Values)
                foreach (var instance in sound.Sounds)
                    instance.Dispose();
            sounds.Clear();
            musics.Clear();
        }

        internal void PlaySound(string name)
        {
            var uniteName = soundPath +name;
            if (isSoundOn)
            {
                if (!string.IsNullOrEmpty(uniteName))
                {
                    if (sounds.ContainsKey(uniteName))
                    {
                        sounds[uniteName].Play(GetSoundVolume());
                    }
                }
            }
        }

        internal void PlayMusic(string name, bool isLoop = true)
        {
            var uniteName = musicPath + name;
            if (isMusicOn)
            {
                if (!string.IsNullOrEmpty(uniteName))
                {
                    if (musics.ContainsKey(uniteName))
                    {
                        // Does not restart when the same short name was last played and the player
                        // is not stopped, so calling this every frame leaves the song running.
                        // currentSongName stores the unprefixed name.
                        if (currentSongName != name || MediaPlayer.State == MediaState.Stopped)
                        {
                            MediaPlayer.IsRepeating = isLoop;
                            MediaPlayer.Stop();
                            MediaPlayer.Volume = GetMusicVolume();
                            MediaPlayer.Play(musics[uniteName]);
                            currentSongName = name;
                        }
                    }
                }
            }
        }

        public void StopMusic()
        {
            MediaPlayer.Stop();
        }
    }

    /// <summary>
    /// Keeps the live instances of one effect so overlapping copies can play and be disposed once
    /// they finish.
    /// </summary>
    public class Sound
    {
        public SoundEffect soundEffect { get; set; }
        public List<SoundEffectInstance> Sounds = new List<SoundEffectInstance>();
        private DateTime lastPlay = DateTime.MinValue;

        public Sound(SoundEffect _soundEffect)
        {
            soundEffect = _soundEffect;
        }

        public void Play(float SoundVolume = 1f)
        {
            // Throttles to one new instance per 80 ms and at most 7 live ones, so a call 50 ms
            // after the last play creates nothing; dropped calls still prune.
            if ((DateTime.Now - lastPlay).TotalMilliseconds > 80)
            {
                if (Sounds.Count < 7)
                {

                    var sound = soundEffect.CreateInstance();
                    Sounds.Add(sound);
                    sound.Volume = SoundVolume;
                    sound.Play();
                    lastPlay = DateTime.Now;
                }
            }
            Clear();
        }

        /// <summary>
        /// Walks backward so removing an entry doesn't shift the ones still to visit; any instance
        /// not Playing, paused ones included, is disposed and dropped.
        /// </summary>
        public void Clear()
        {
            if (Sounds.Count > 0)
            {
                for (int i = Sounds.Count - 1; i >= 0; i--)
                {
                    if (Sounds[i].State != SoundState.Playing)
                    {
                        SoundEffectInstance sound = Sounds[i];
                        sound.Dispose();
                        Sounds.Remove(sound);
                    }
                }
            }

        }
    }
}
