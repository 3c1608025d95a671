// Stand-in for the 2D Toolkit sprite library: sprites and text meshes as plain data (nothing is
// drawn), animated sprites that play their clips in time and call back at frame events and at the
// end, and the button that sends its message to targetObject. A clip the library does not hold is
// missing art: a blank placeholder clip of one frame that plays once.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name = string.Empty;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public Color color = Color.white;
	public bool FlipX;
	public bool FlipY;
	public int spriteId;

	public int GetSpriteIdByName(string name)
	{
		if (Collection != null)
			for (int i = 0; i < Collection.spriteDefinitions.Length; i++)
				if (Collection.spriteDefinitions[i].name == name) return i;
		return -1;
	}

	// True if the collection holds the name; the sprite is left as it was otherwise.
	public bool SetSprite(string name)
	{
		int id = GetSpriteIdByName(name);
		if (id < 0) return false;
		spriteId = id;
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public bool triggerEvent;
	public string eventInfo = string.Empty;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name = string.Empty;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame() };
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Once;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	static readonly List<string> s_placeholders = new List<string>();

	public tk2dSpriteAnimation anim;
	public int clipId;
	public AnimationCompleteDelegate animationCompleteDelegate;
	public AnimationEventDelegate animationEventDelegate;
	[NonSerialized] tk2dSpriteAnimationClip m_clip;
	[NonSerialized] bool m_playing;
	[NonSerialized] float m_time;
	[NonSerialized] int m_frame;

	public int GetClipIdByName(string name)
	{
		if (anim != null)
			for (int i = 0; i < anim.clips.Length; i++)
				if (anim.clips[i].name == name) return i;
		if (!s_placeholders.Contains(name)) s_placeholders.Add(name);
		return 10000 + s_placeholders.IndexOf(name);
	}

	tk2dSpriteAnimationClip Clip(int id)
	{
		if (anim != null && id >= 0 && id < anim.clips.Length) return anim.clips[id];
		tk2dSpriteAnimationClip blank = new tk2dSpriteAnimationClip();
		blank.name = id >= 10000 && id - 10000 < s_placeholders.Count ? s_placeholders[id - 10000] : string.Empty;
		return blank;
	}

	public void Play(string name)
	{
		clipId = GetClipIdByName(name);
		Play();
	}

	public void Play()
	{
		m_clip = Clip(clipId);
		m_playing = true;
		m_time = 0f;
		m_frame = -1;
	}

	public void Stop() { m_playing = false; }

	public bool IsPlaying(string name) { return m_playing && m_clip != null && m_clip.name == name; }

	void Update()
	{
		if (!m_playing) return;
		int last = m_frame;
		m_time += Time.deltaTime;
		int frame = (int)(m_time * m_clip.fps);
		int count = m_clip.frames.Length;
		tk2dSpriteAnimationClip clip = m_clip;
		for (int f = last + 1; f <= frame || f == 0; f++)
		{
			if (m_clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && f >= count)
			{
				m_playing = false;
				if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
				return;
			}
			m_frame = f;
			tk2dSpriteAnimationFrame fr = clip.frames[f % count];
			if (fr.triggerEvent && animationEventDelegate != null) animationEventDelegate(this, clip, fr, f % count);
			if (!m_playing || m_clip != clip) return;
		}
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;

	public void Commit() { }
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = string.Empty;

	// What the engine calls on the object under a finished tap.
	void OnMouseUpAsButton()
	{
		if (enabled && targetObject != null && !string.IsNullOrEmpty(messageName)) targetObject.SendMessage(messageName);
	}
}
