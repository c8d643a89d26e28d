/*
 * Plays sound effects and looping music from clips loaded out of Resources under Audio/Sfx/ and
 * Audio/Music/, all hung on one GameObject made at construction. Effects share a growing pool of
 * AudioSources on that object. Music gets one child object with its own source and wrapper,
 * created on the first PlayMusic and reused for later tracks. Volumes start from OptionsManager
 * and are replaced by UpdateVolume.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Talbedex {
	public class Audio {
		private const string kSfxPath = "Audio/Sfx/";
		private const string kMusicPath = "Audio/Music/";

		private GameObject _go;
		private List<AudioSource> _sfxSources = new List<AudioSource>();
		private AudioSource _musicSource;
		private AudioSourceWrapper _music;
		private float _sfxVolume;
		private float _musicVolume;

		public static Audio Instance {
			get { return Singleton<Audio>.Instance; }
		}

		private Audio() {
			_go = new GameObject("Audio");
			_sfxVolume = OptionsManager.Instance.sfxVolume;
			_musicVolume = OptionsManager.Instance.musicVolume;
		}

		public void PlaySfx(string clipName, float pitch = 1, float pitchVariance = 0, bool loop = false, float volume = -1) {
			// Reuses any source that has stopped; a new one is added only when every pooled source
			// is still playing, and sources are never removed.
			AudioSource source = _sfxSources.FirstOrDefault(x => !x.isPlaying);
			if (source == null) {
				source = _go.AddComponent<AudioSource>();
				_sfxSources.Add(source);
			}

			source.clip = Resources.Load(kSfxPath + clipName, typeof(AudioClip)) as AudioClip;
			// Unity's float Random.Range includes both ends, so pitch 1 with variance 0.1 gives a
			// pitch between 0.9 and 1.1.
			source.pitch = pitch + Random.Range(-pitchVariance, pitchVariance);
			source.loop = loop;
			// The default of -1 selects the stored sfx volume; any value of zero or more overrides
			// it for this one play.
			source.volume = volume < 0 ? _sfxVolume : volume;
			source.Play();
		}

		public AudioSourceWrapper PlayMusic(string track) {
			// The music object and its source are made once; each later call swaps the clip on the
			// same source and returns the same wrapper.
			if (_music == null) {
				GameObject go = new GameObject("Music");
				go.transform.parent = _go.transform;
				_musicSource = go.AddComponent<AudioSource>();
				_music = go.AddComponent<AudioSourceWrapper>();
			}

			_musicSource.clip = Resources.Load(kMusicPath + track, typeof(AudioClip)) as AudioClip;
			_musicSource.loop = true;
			_musicSource.volume = _musicVolume;
			_musicSource.Play();
			return _music;
		}

		public void UpdateVolume(float sfx, float music) {
			_sfxVolume = sfx;
			_musicVolume = music;
			// Only the music source is updated here; effects already playing keep their volume,
			// and the new sfx value applies from the next PlaySfx.
			if (_musicSource != null) {
				_musicSource.volume = music;
			}
		}
	}
}
