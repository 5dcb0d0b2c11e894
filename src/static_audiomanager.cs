using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds from Resources: one looping music source, one looping ambient source,
/// and one-shot effects. Music and ambience follow the BGM switch, effects the SFX switch.
/// </summary>
public class static_audiomanager : MonoBehaviour
{
	private static static_audiomanager _instance;

	public float bgm_volume = 1f;
	public float ambiant_volume = 0.5f;

	private bool _sfxOn = true;
	private bool _bgmOn = true;
	private AudioSource _bgm;
	private AudioSource _ambiant;
	private Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();

	public static static_audiomanager getInstance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject("static_audiomanager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<static_audiomanager>();
			}
			return _instance;
		}
	}

	void Awake () {
		_bgm = gameObject.AddComponent<AudioSource>();
		_ambiant = gameObject.AddComponent<AudioSource>();
	}

	private AudioClip GetClip (string path) {
		if (!_clips.ContainsKey(path)) {
			_clips[path] = Resources.Load(path) as AudioClip;
		}
		return _clips[path];
	}

	/// <summary>
	/// Loops the clip unless it is playing already. Returns null while music is off.
	/// </summary>
	private AudioSource PlayLoop (AudioSource source, string path, float volume) {
		if (!_bgmOn) {
			return null;
		}
		AudioClip clip = GetClip(path);
		if (source.clip != clip || !source.isPlaying) {
			source.clip = clip;
			source.loop = true;
			source.volume = volume;
			source.Play();
		}
		return source;
	}

	public AudioSource play_bgm (string path) {
		return PlayLoop(_bgm, path, bgm_volume);
	}

	public AudioSource play_ambiant (string path, Vector3 pos) {
		_ambiant.transform.position = pos;
		return PlayLoop(_ambiant, path, ambiant_volume);
	}

	public void play_sfx (string path, Vector3 pos) {
		if (_sfxOn) {
			AudioSource.PlayClipAtPoint(GetClip(path), pos);
		}
	}

	public void setSFX (bool on) {
		_sfxOn = on;
	}

	public void setBGM (bool on) {
		_bgmOn = on;
	}

	public bool isSFXOn () {
		return _sfxOn;
	}

	public bool isBGMOn () {
		return _bgmOn;
	}

	public void stop_bgm () {
		_bgm.Stop();
	}

	public void stop_ambiant () {
		_ambiant.Stop();
	}

	public void resume_bgm () {
		if (_bgmOn && _bgm.clip != null && !_bgm.isPlaying) {
			_bgm.Play();
		}
	}

	public void resume_ambiant () {
		if (_bgmOn && _ambiant.clip != null && !_ambiant.isPlaying) {
			_ambiant.Play();
		}
	}

	/// <summary>
	/// Raises the volume to target over about a second.
	/// </summary>
	public IEnumerator InterpolateVolume (AudioSource source, float target) {
		while (source != null && source.volume < target) {
			source.volume = Mathf.Min(target, source.volume + target * Time.deltaTime);
			yield return null;
		}
	}
}
