using UnityEngine;
using System.Collections.Generic;

public class SoundManager : Singleton<SoundManager>
{
	private List<AudioSource> mSources = new List<AudioSource>();

	//
	// UNITY EVENTS
	//

	void Awake()
	{
		// Music goes on playing from one scene to the next.
		DontDestroyOnLoad(gameObject);
	}

	//
	// PUBLIC METHODS
	//

	public void Play(string clipName)
	{
		PlayWithVolume(clipName, 1.0f, false);
	}

	public void PlayFX(string clipName, float volume, bool loop)
	{
		PlayWithVolume(clipName, volume, loop);
	}

	/// <summary>
	/// Plays the clip Sounds/clipName on a source of its own. A clip that does not load plays
	/// nothing.
	/// </summary>
	public void PlayWithVolume(string clipName, float volume, bool loop)
	{
		AudioClip clip = ObjectManager.LoadResource("Sounds/", clipName) as AudioClip;
		if (clip == null)
		{
			return;
		}

		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.Play();
		mSources.Add(source);
	}

	public void Stop(string clipName)
	{
		for (int i = mSources.Count - 1; i >= 0; i--)
		{
			if (mSources[i].clip.name == clipName)
			{
				DropSource(i);
			}
		}
	}

	public void ClearAllSources()
	{
		for (int i = mSources.Count - 1; i >= 0; i--)
		{
			DropSource(i);
		}
	}

	//
	// PRIVATE METHODS
	//

	void DropSource(int index)
	{
		mSources[index].Stop();
		Destroy(mSources[index]);
		mSources.RemoveAt(index);
	}
}
