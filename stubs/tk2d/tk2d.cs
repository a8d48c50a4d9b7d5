// Stand-in for 2D Toolkit (tk2d): sprite collections, sprites, animated sprites, animators and text
// meshes, written from what the game's scripts call. Art is blank: a sprite is its definition's name.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : UnityEngine.Object
{
	public tk2dSpriteDefinition[] spriteDefinitions;

	public tk2dSpriteCollectionData(params string[] names)
	{
		spriteDefinitions = Array.ConvertAll(names, n => new tk2dSpriteDefinition { name = n });
	}

	public int GetSpriteIdByName(string name)
	{
		return Array.FindIndex(spriteDefinitions, d => d.name == name);
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public bool FlipX;

	// A name that the collection lacks logs an error and gives the first sprite.
	public int GetSpriteIdByName(string name)
	{
		int id = Collection.GetSpriteIdByName(name);
		if (id < 0) {
			Debug.LogError("Sprite " + name + " is not in the collection");
			return 0;
		}
		return id;
	}

	public void SetSprite(string name)
	{
		spriteId = GetSpriteIdByName(name);
	}

	public void SetSprite(tk2dSpriteCollectionData collection, string name)
	{
		Collection = collection;
		SetSprite(name);
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return Collection.spriteDefinitions[spriteId];
	}
}

public class tk2dSpriteAnimationFrame
{
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[1];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;

	public float Duration { get { return frames.Length / fps; } }
}

// Runs a clip in time; a clip played once ends when its frames have run, a looping one never does.
public class tk2dSpriteClipPlayer
{
	public tk2dSpriteAnimationClip clip;
	float _time;

	public void Play(tk2dSpriteAnimationClip played, float startTime)
	{
		clip = played;
		_time = startTime;
	}

	public void SetFrame(int frame)
	{
		_time = clip == null ? 0f : frame / clip.fps;
	}

	// In the frame in which a clip played once has run all its frames: that clip, which then stops;
	// else null.
	public tk2dSpriteAnimationClip Advance()
	{
		if (clip == null) {
			return null;
		}
		_time += Time.deltaTime;
		if (clip.wrapMode != tk2dSpriteAnimationClip.WrapMode.Once || _time < clip.Duration) {
			return null;
		}
		tk2dSpriteAnimationClip done = clip;
		clip = null;
		return done;
	}
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public AnimationCompleteDelegate animationCompleteDelegate;
	public AnimationEventDelegate animationEventDelegate;
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public int clipId;
	public readonly tk2dSpriteClipPlayer player = new tk2dSpriteClipPlayer();

	public void Play()
	{
		Play(0f);
	}

	public void Play(float clipStartTime)
	{
		player.Play(clips[clipId], clipStartTime);
	}

	public void Play(string name)
	{
		player.Play(Array.Find(clips, c => c.name == name), 0f);
	}

	public void Stop()
	{
		player.clip = null;
	}

	void Update()
	{
		tk2dSpriteAnimationClip done = player.Advance();
		if (done != null && animationCompleteDelegate != null) {
			animationCompleteDelegate(this, Array.IndexOf(clips, done));
		}
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public int defaultClipId;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public readonly tk2dSpriteClipPlayer player = new tk2dSpriteClipPlayer();

	public void Play()
	{
		player.Play(clips[defaultClipId], 0f);
	}

	public void Play(string name)
	{
		player.Play(Array.Find(clips, c => c.name == name), 0f);
	}

	public void Stop()
	{
		player.clip = null;
	}

	public void SetFrame(int frame)
	{
		player.SetFrame(frame);
	}

	void Update()
	{
		tk2dSpriteAnimationClip done = player.Advance();
		if (done != null && AnimationCompleted != null) {
			AnimationCompleted(this, done);
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public string committed;

	public void Commit()
	{
		committed = text;
	}
}
