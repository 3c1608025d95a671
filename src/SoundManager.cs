using UnityEngine;

/// <summary>
/// The game's music, looped and one-shot sounds. Music and loops follow SaveLoad.option_sound,
/// effects SaveLoad.option_effect; Play_SoundOff silences everything until Play_SoundOn. The
/// player has no audio device, so only what is playing is kept.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private bool m_bSoundOn = true;
	private bool m_bMusicPause = false;
	private bool m_bMusicPlay = false;
	private bool m_bMusicLoop = false;
	private CM_SOUND m_music;
	// A loop is heard while the music is not paused.
	private bool m_bLoopPlay = false;
	private CM_SOUND m_loop;
	private bool m_bEffectPlay = false;
	private CM_SOUND m_effect;

	// A one-shot effect is heard in the frame it is played.
	void Update()
	{
		m_bEffectPlay = false;
	}

	// 게임용 사운드 로드
	public void Awkeup_Load()
	{
	}

	bool IsMusicOn()
	{
		return m_bSoundOn && SaveLoad.instance.option_sound == 1;
	}

	bool IsEffectOn()
	{
		return m_bSoundOn && SaveLoad.instance.option_effect == 1;
	}

	public void Play_Music(CM_SOUND _sound, bool _isloop)
	{
		m_music = _sound;
		m_bMusicLoop = _isloop;
		m_bMusicPlay = IsMusicOn();
		m_bMusicPause = false;
	}

	public bool Play_MusicIsPlaying(CM_SOUND _sound)
	{
		return m_bMusicPlay && !m_bMusicPause && m_music == _sound;
	}

	public void Stop_Music()
	{
		m_bMusicPlay = false;
	}

	public void Pause_MainPlay()
	{
		m_bMusicPause = true;
	}

	public void Reaume_MainPlay()
	{
		m_bMusicPause = false;
		if (!m_bMusicPlay && m_bMusicLoop) m_bMusicPlay = IsMusicOn();
	}

	public void Play_Loop(CM_SOUND _sound)
	{
		m_loop = _sound;
		m_bLoopPlay = IsMusicOn();
	}

	public void Stop_Loop()
	{
		m_bLoopPlay = false;
	}

	public void Play_OneShot(CM_SOUND _sound)
	{
		if (!IsEffectOn()) return;
		m_effect = _sound;
		m_bEffectPlay = true;
	}

	public void Play_MultySound(CM_SOUND _sound)
	{
		Play_OneShot(_sound);
	}

	public void Play_SoundOff()
	{
		m_bSoundOn = false;
		m_bMusicPause = true;
		m_bEffectPlay = false;
	}

	public void Play_SoundOn()
	{
		m_bSoundOn = true;
		m_bMusicPause = false;
	}
}
