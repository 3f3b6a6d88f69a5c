/*
 * Plays music and sound effects through one persistent object. The static Instance finds that
 * object in the scene or creates it from a prefab. Awake adds one looping BGM source and sixteen
 * effect sources, and loads the saved volume settings. Every frame, Update copies the shared
 * SoundVolume settings onto the sources, except BGM volume during a fade-out. Mute and volume
 * changes therefore apply on the next frame, and the settings are saved on quit.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// サウンド管理
/// </summary>
public sealed class SoundManager : MonoBehaviour
{
	private static SoundManager instance;

	public SoundVolume Volume;

	private AudioSource BGMsource;
	private bool IsFade;
	private AudioSource[] SEsources = new AudioSource[16];

	/// <summary>
	/// BGM  
	/// </summary>
	//デバッグがやりにくいので配列のまま
	public AudioClip[] BgmClip = new AudioClip[6];
	/// <summary>
	/// SE 
	/// </summary>
	public AudioClip[] SeClip = new AudioClip[36];

	/// <summary>
	/// 再生したファイルの取得のためプロパティ
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				// Falls back to instantiating the prefab from Resources, named after its tag.
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if (instance == null)
				{
					GameObject obj = (GameObject)Instantiate(Resources.Load("Common/Sounds/SoundManager") as GameObject);
					obj.name = obj.tag;
					instance = obj.GetComponent<SoundManager>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Unity関数
	/// </summary>
	private void Awake()
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag("SoundManager");
		// An object that finds another with the tag destroys itself; otherwise it persists across
		// scene loads.
		if (objects.Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}

		BGMsource = this.gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true;
		IsFade = false;
		for (int i = 0; i < this.SEsources.Length; i++)
		{
			this.SEsources[i] = gameObject.AddComponent<AudioSource>();
		}

		Volume.Load();
	}

	private void Update()
	{
		BGMsource.mute = Volume.mute;
		foreach (AudioSource source in SEsources)
		{
			source.mute = Volume.mute;
		}

		// Skipped while fading, so the fade-out's volume isn't overwritten each frame.
		if (false == IsFade)
		{
			BGMsource.volume = Volume.bgmVolume;
		}

		foreach (AudioSource source in SEsources)
		{
			source.volume = Volume.seVolume;
		}
	}

	private void OnApplicationQuit()
	{
		// Clears the static reference and writes the volume settings to PlayerPrefs.
		instance = null;
		Volume.Save();
	}

	/// <summary>
	/// ボリュームリセット
	/// </summary>
	private static void SetVolume(
		float bgm = 1.0f,
		float se = 1.0f,
		bool mute = false
	)
	{
		var sm = Instance;
		var volume = sm.Volume;
		// Writes into the shared settings, which Update applies on the next frame.
		volume.bgmVolume = bgm;
		volume.seVolume = se;
		volume.mute = mute;
	}

	/// <summary>
	/// BGMの再生
	/// </summary>
	public static void PlayBGM(BgmNum soundIndex, bool loop = true)
	{
		var sm = Instance;
		var bgm = sm.BgmClip;
		int index = (int)soundIndex;
		var source = sm.BGMsource;
		if (0 > index || bgm.Length <= index)
		{
			return;
		}
		// The same clip on an enabled source is already playing, so it isn't restarted. A fade-out
		// disables the source, which lets the same track start again afterwards.
		if (source.clip == bgm[index] && source.enabled)
		{
			return;
		}

		source.Stop();
		source.clip = null;
		source.clip = bgm[index];
		source.loop = loop;
		source.volume = sm.Volume.bgmVolume;
		source.enabled = true;
		source.Play();

	}

	public static void FadeinBGM(BgmNum soundIndex, bool loop = true)
	{
		var sm = Instance;
		var bgm = sm.BgmClip;
		int index = (int)soundIndex;
		var source = sm.BGMsource;
		if (0 > index || bgm.Length <= index)
		{
			return;
		}
		if (source.clip == bgm[index] && source.enabled)
		{
			return;
		}

		instance.StartCoroutine(instance.Fadein(Constants.SCENE_FADE_TIME, soundIndex, loop));
	}

	private IEnumerator Fadein(float duration, BgmNum soundIndex, bool loop)
	{
		// Waits until any running fade-out ends, then starts the clip at the configured BGM
		// volume.
		while (IsFade)
		{
			yield return null;
		}

		var sm = Instance;
		var bgm = sm.BgmClip;
		int index = (int)soundIndex;
		var source = sm.BGMsource;
		source.Stop();
		source.clip = null;
		source.clip = bgm[index];
		source.loop = loop;
		source.volume = sm.Volume.bgmVolume;
		source.enabled = true;
		source.Play();
	}

	/// <summary>
	/// BGM停止
	/// </summary>
	public static void StopBGM()
	{
		var sm = Instance;
		var source = sm.BGMsource;
		source.Stop();
		source.clip = null;
	}

	public static void FadeoutBGM()
	{
		instance.StartCoroutine(instance.Fadeout(Constants.SCENE_FADE_TIME));
	}

	private IEnumerator Fadeout(float duration)
	{
		var sm = Instance;
		var source = sm.BGMsource;
		float currentTime = 0.0f;
		float waitTime = 0.02f;

		float firstVol = source.volume;
		IsFade = true;
		// Each step adds fixedDeltaTime and waits 0.02 s. For example, with a start volume of 1, a
		// duration of 1 and a fixedDeltaTime of 0.02, the volume goes 0.98, 0.96 and so on, and
		// the loop ends after 50 steps.
		while (duration > currentTime)
		{
			currentTime += Time.fixedDeltaTime;
			source.volume = Mathf.Clamp01(firstVol * (duration - currentTime) / duration);
			yield return new WaitForSeconds(waitTime);
		}

		// Disabling the source stops PlayBGM's same-clip check from skipping the track next time.
		source.volume = 0;
		source.enabled = false;
		IsFade = false;
	}

	public static bool IsFadeBgm()
	{
		return Instance.IsFade;
	}

	/// <summary>
	/// 全体ミュート
	/// </summary>
	public static void Mute(bool mute)
	{
		var sm = Instance;
		sm.Volume.mute = mute;
	}

	/// <summary>
	/// SE読みこみ
	/// </summary>
	public static void LoadSE(int bankNo, SeNum soundIndex)
	{
		var sm = Instance;
		var se = sm.SeClip;
		int index = (int)soundIndex;
		var sources = sm.SEsources;
		if (0 > index || se.Length <= index)
		{
			return;
		}
		// Stops and clears the chosen bank before setting the new clip. bankNo picks one of the
		// sixteen sources, which PlaySE(int) plays later.
		if (sources[bankNo].isPlaying)
		{
			sources[bankNo].Stop();
			sources[bankNo].clip = null;
		}
		sources[bankNo].Stop();
		sources[bankNo].clip = se[index];
	}
	/// <summary>
	/// SE再生
	/// </summary>
	public static void PlaySE(int bankNo)
	{
		var sm = Instance;
		var sources = sm.SEsources;
		if (0 > bankNo || sources.Length <= bankNo)
		{
			return;
		}
		sources[bankNo].Play();
	}

	/// <summary>
	/// SE再生
	/// </summary>
	public static void PlaySE(SeNum soundIndex)
	{
		var sm = Instance;
		var se = sm.SeClip;
		int index = (int)soundIndex;
		var sources = sm.SEsources;
		if (0 > index || se.Length <= index)
		{
			return;
		}
		// Uses the first idle source; if all sixteen are busy, the effect isn't played.
		foreach (AudioSource source in sources)
		{
			if (!source.isPlaying)
			{
				source.clip = se[index];
				source.Play();
				return;
			}
		}
	}

	/// <summary>
	/// SE停止
	/// </summary>
	public static void StopSE()
	{
		var sm = Instance;
		var sources = sm.SEsources;

		foreach (AudioSource source in sources)
		{
			source.Stop();
			source.clip = null;
		}
	}

}
