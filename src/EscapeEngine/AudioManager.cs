/*
 * Loads every AudioClip under the Resources "Sound" folder into a name-keyed table and plays them
 * through SoundHandler objects kept under one parent that persists across scene loads. A sound
 * effect takes a handler from the free list, which sits in the active list until its PlayCompleted
 * event hands it back; the pool starts with four handlers and grows when it runs out. Background
 * music uses one dedicated looping handler. The mute properties store the new value in UserPrefs
 * through UserSettings and then stop effects or pause music, and playback requests made while
 * muted are dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using SettingsSystem;

namespace EscapeEngine
{
	public class AudioManager {
		private GameObject _soundObjectsPoolGO;
		/// <summary>
		/// Free handlers; GetFreeSoundHandler takes from the end, so the handler returned most
		/// recently is reused first.
		/// </summary>
		private List<SoundHandler> _soundObjectsPool = new List<SoundHandler>();
		/// <summary>
		/// Handlers currently playing; muting effects stops everything listed here.
		/// </summary>
		private List<SoundHandler> _activeSoundObjectsPool = new List<SoundHandler>();

		private SoundHandler _backgroundSound;

		private bool _muteMusic;
		private bool _muteSFX;

		// В этом словаре содержатся ссылки на все аудио-клипы, которые встречаются на сцене.
		private Dictionary<string, AudioClip> _audioClips;

		public AudioManager() {
			_audioClips = new Dictionary<string, AudioClip>();

			// Чтение всех файлов с аудио данными
			AudioClip[] audioClips = Resources.LoadAll<AudioClip>( "Sound" );
			foreach( var clip in audioClips ) {
				// On a duplicate name the error is logged and the first clip loaded keeps the key.
				if( _audioClips.ContainsKey( clip.name ) ) {
					Debug.LogError( "duplicate audio clip name: " + clip.name );
				}
				else {
					_audioClips.Add( clip.name, clip );
				}
			}

			// Пул-переменная для хранения ссылок на все потенциальные обработчики звуков. Создание этой пул-переменной.
			_soundObjectsPoolGO = new GameObject( "SoundObjectsPool" );
			// Keeping the parent across scene loads lets the pool and the music handler outlive
			// the scene that created the manager.
			Object.DontDestroyOnLoad( _soundObjectsPoolGO );

			// Создание заглушки для фоновой музыки
			GameObject backgroundSoundGo = new GameObject( "BackgroundSound" );
			backgroundSoundGo.transform.parent = _soundObjectsPoolGO.transform;
			_backgroundSound = backgroundSoundGo.AddComponent<SoundHandler>();
			Object.DontDestroyOnLoad( backgroundSoundGo );

			// Создание заглушек для звуковых эффектов
			const int maxActivePoolItems = 4;
			for( int i = 0; i < maxActivePoolItems; i++ ) {
				GameObject go = new GameObject( "SoundHandler" );
				go.transform.parent = _soundObjectsPoolGO.transform;
				var soundObject = go.AddComponent<SoundHandler>();
				// The background handler is not subscribed, so it never enters the free list.
				soundObject.PlayCompleted += SoundHandlerPlayCompleted;
				_soundObjectsPool.Add( soundObject );
				Object.DontDestroyOnLoad( go );
			}
		}

		private void SoundHandlerPlayCompleted( object sender ) {
			var soundObject = ( SoundHandler )sender;
			_activeSoundObjectsPool.Remove( soundObject );
			_soundObjectsPool.Add( soundObject );
		}

		public bool MuteSFX {
			get { return _muteSFX; }
			set {
				// An equal value returns early, so prefs are written only on a real change.
				if( _muteSFX != value ) {
					_muteSFX = value;
					UserPrefs prefs = UserSettings.Get<UserPrefs>();
					prefs.MuteSFX = value;
					UserSettings.Set( prefs );
					if( _muteSFX ) {
						// Stop raises PlayCompleted, which moves the handler back to the free
						// pool, so the loop goes over a copy of the active list.
						foreach( var soundObject in _activeSoundObjectsPool.ToArray() ) {
							soundObject.Stop();
						}
					}
				}
			}
		}

		public bool MuteMusic {
			get { return _muteMusic; }
			set {
				if( _muteMusic != value ) {
					_muteMusic = value;
					UserPrefs prefs = UserSettings.Get<UserPrefs>();
					prefs.MuteMusic = value;
					UserSettings.Set( prefs );
					if( _muteMusic ) {
						// Music is paused rather than reset, and unmuting resumes it.
						_backgroundSound.Pause();
					}
					else {
						_backgroundSound.Resume();
					}
				}
			}
		}

		public void PlaySound( string soundName ) {
			// Muted effects are skipped entirely, and an unknown name is ignored without any log.
			if( MuteSFX ) {
				return;
			}
			AudioClip clip = FindAudioClip( soundName );
			if( clip == null ) {
				return;
			}
			// Иначе воспроизвести звук
			SoundHandler sound = GetFreeSoundHandler();
			AudioParameters param = new AudioParameters();
			param.clip = clip;
			param.loop = false;
			param.volume = 1.0f;
			sound.SetParameters( param );
			sound.Play();
		}

		public void SetBackgroundSound( string soundName, bool play ) {
			// A call made while music is muted changes nothing, so unmuting resumes whatever clip
			// the handler already had.
			if( MuteMusic ) {
				return;
			}
			AudioClip clip = FindAudioClip( soundName );
			if( clip == null ) {
				return;
			}
			SoundHandler sound = _backgroundSound;
			AudioParameters param = new AudioParameters();
			param.clip = clip;
			param.loop = true;
			param.volume = 1.0f;
			sound.SetParameters( param );
			// With play false the clip is set but not started here.
			if( play ) {
				sound.Play();
			}
		}

		private SoundHandler GetFreeSoundHandler() {
			SoundHandler soundObject;
			if( _soundObjectsPool.Count > 0 ) {
				// Taking the last element keeps the removal cheap.
				soundObject = _soundObjectsPool[_soundObjectsPool.Count - 1];
				_soundObjectsPool.RemoveAt( _soundObjectsPool.Count - 1 );
				_activeSoundObjectsPool.Add( soundObject );
				return soundObject;
			}
			// Если в пуле не осталось звуков для воспроизведения, то создать звуковой хэндлер
			GameObject go = new GameObject( "SoundHandler" );
			go.transform.parent = _soundObjectsPoolGO.transform;
			soundObject = go.AddComponent<SoundHandler>();
			soundObject.PlayCompleted += SoundHandlerPlayCompleted;
			_activeSoundObjectsPool.Add( soundObject );
			Object.DontDestroyOnLoad( go );
			return soundObject;
		}

		/// <summary>
		/// Returns null for an unknown name, which both callers treat as nothing to play.
		/// </summary>
		private AudioClip FindAudioClip( string soundName ) {
			if( _audioClips.ContainsKey( soundName ) ) {
				return _audioClips[soundName];
			}
			return null;
		}
	}
}
