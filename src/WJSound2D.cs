/*
 * A root object, built on first use, holds one looping AudioSource for music and any number of
 * effect sources. PlayEffect takes a source from FreeSource, starts it and records it in s_effects
 * under a new id, and the find, pause, resume and stop calls look that record up. Records stay
 * when a clip ends: PurgeEnded drops them on the next lookup or source request, and that makes the
 * finished effect's source free for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects and the background music on AudioSources of one object that lives through
/// every scene. Each effect played gets an id by which it can be found, paused, resumed or
/// stopped until it ends; one-shots get none.
/// </summary>
public static class WJSound2D
{
	/// <summary>
	/// IsPaused lets PurgeEnded tell a paused source, which reports not playing, from one whose
	/// clip has finished.
	/// </summary>
	public class PlayingEffectInfo
	{
		public int Id;
		public AudioSource Source;
		public bool IsPaused;
	}

	private static GameObject s_root;
	private static AudioSource s_music;
	/// <summary>
	/// Ids start at 1 and only grow, so an ended effect's id is not handed out again; -1 means the
	/// clip was not found.
	/// </summary>
	private static int s_nextId = 1;
	private static Dictionary<int, PlayingEffectInfo> s_effects = new Dictionary<int, PlayingEffectInfo>();

	private static GameObject Root
	{
		get
		{
			// Unity's null check is true once the root has been destroyed, so the old records,
			// whose sources went with it, are cleared and the music source is made again.
			if (s_root == null)
			{
				s_root = new GameObject("WJSound2D");
				Object.DontDestroyOnLoad(s_root);
				s_effects.Clear();
				s_music = s_root.AddComponent<AudioSource>();
				s_music.playOnAwake = false;
				s_music.loop = true;
			}
			return s_root;
		}
	}

	public static int PlayEffect(string name, bool isLoop, float volume, float delay)
	{
		AudioClip clip = Resources.Load<AudioClip>(name);
		if (clip == null)
		{
			Debug.LogWarning("WJSound2D: no clip " + name);
			return -1;
		}
		AudioSource source = FreeSource();
		source.clip = clip;
		source.loop = isLoop;
		source.volume = volume;
		source.PlayDelayed(delay);
		PlayingEffectInfo info = new PlayingEffectInfo { Id = s_nextId++, Source = source };
		s_effects.Add(info.Id, info);
		Debug.Log("WJSound2D.PlayEffect: " + name + (isLoop ? " (loop)" : ""));
		return info.Id;
	}

	public static void PlayEffectOneShot(string name, float volume)
	{
		AudioClip clip = Resources.Load<AudioClip>(name);
		if (clip == null)
			return;
		// A one-shot is not recorded, so its source still counts as free and the next request may
		// pick it.
		FreeSource().PlayOneShot(clip, volume);
		Debug.Log("WJSound2D.PlayEffectOneShot: " + name);
	}

	/// <summary>The effect while it plays or is paused; null once it has ended or been stopped.</summary>
	public static PlayingEffectInfo FindEffect(int soundId)
	{
		PurgeEnded();
		PlayingEffectInfo info;
		return s_effects.TryGetValue(soundId, out info) ? info : null;
	}

	public static bool IsPlaying(int soundId)
	{
		PlayingEffectInfo info = FindEffect(soundId);
		return info != null && info.Source.isPlaying;
	}

	public static void PauseEffect(int soundId)
	{
		PlayingEffectInfo info = FindEffect(soundId);
		if (info == null || info.IsPaused)
			return;
		info.Source.Pause();
		info.IsPaused = true;
	}

	public static void ResumeEffect(int soundId)
	{
		PlayingEffectInfo info = FindEffect(soundId);
		if (info == null || !info.IsPaused)
			return;
		info.Source.UnPause();
		info.IsPaused = false;
	}

	public static void StopEffect(int soundId)
	{
		PlayingEffectInfo info = FindEffect(soundId);
		if (info == null)
			return;
		info.Source.Stop();
		s_effects.Remove(soundId);
	}

	public static void StopAllEffect()
	{
		foreach (PlayingEffectInfo info in s_effects.Values)
			info.Source.Stop();
		s_effects.Clear();
	}

	/// <summary>Loops the named clip as background music; the same clip already playing goes on.</summary>
	public static void PlayBackgroundMusic(string name, float volume)
	{
		// Read to build the root and s_music before they are used. The volume is set even when the
		// same clip carries on.
		GameObject root = Root;
		s_music.volume = volume;
		if (s_music.clip != null && s_music.clip.name == name && s_music.isPlaying)
			return;
		s_music.clip = Resources.Load<AudioClip>(name);
		s_music.Play();
		Debug.Log("WJSound2D.PlayBackgroundMusic: " + name);
	}

	public static void PauseBackgroundMusic()
	{
		if (s_root != null)
			s_music.Pause();
	}

	public static void ResumeBackgroundMusic()
	{
		if (s_root != null)
			s_music.UnPause();
	}

	private static void PurgeEnded()
	{
		if (s_root == null)
		{
			s_effects.Clear();
			return;
		}
		List<int> ended = new List<int>();
		foreach (PlayingEffectInfo info in s_effects.Values)
		{
			// Without the IsPaused check, a paused effect would be forgotten here.
			if (!info.IsPaused && !info.Source.isPlaying)
				ended.Add(info.Id);
		}
		foreach (int id in ended)
			s_effects.Remove(id);
	}

	private static AudioSource FreeSource()
	{
		GameObject root = Root;
		PurgeEnded();
		// With sources music, A and B where only A is recorded, B is returned; when every effect
		// source is recorded, a new one is added.
		foreach (AudioSource source in root.GetComponents<AudioSource>())
		{
			if (source == s_music)
				continue;
			bool inUse = false;
			foreach (PlayingEffectInfo info in s_effects.Values)
				inUse |= info.Source == source;
			if (!inUse)
				return source;
		}
		AudioSource added = root.AddComponent<AudioSource>();
		added.playOnAwake = false;
		return added;
	}
}
