// Stand-in for the built-in components the game touches: Camera, Collider, BoxCollider, Animation (with AnimationState), AudioSource.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public bool orthographic = true;
		public float nearClipPlane = -2f;
		public float farClipPlane = 2f;
		public int cullingMask = -1;
		public float depth;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.Find("Main Camera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>Orthographic: the screen's height spans 2 * orthographicSize world units around the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = (p.y / Screen.height * 2f - 1f) * orthographicSize;
			return transform.TransformPoint(new Vector3(x, y, p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			return new Vector3((l.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, (l.y / orthographicSize + 1f) * 0.5f * Screen.height, l.z);
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;

		public abstract Bounds bounds { get; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public sealed class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1f;
		public bool enabled;
		public float weight;
		public WrapMode wrapMode;

		public float length
		{
			get { return clip != null ? clip.length : 0f; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	/// <summary>Holds clips by name; playing jumps to the end (nothing is drawn), so isPlaying stays false.</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null && gameObject.isPlaceholder)
				{
					var blank = new AnimationClip();
					blank.name = name;
					AddClip(blank, name);
					s = states[states.Count - 1];
				}
				return s;
			}
		}

		public bool isPlaying
		{
			get { return false; }
		}

		public bool IsPlaying(string name)
		{
			return false;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(x => x.name == newName);
			states.Add(new AnimationState { clip = clip, name = newName });
		}

		public int GetClipCount()
		{
			return states.Count;
		}

		public bool Play()
		{
			return clip != null || states.Count > 0 && Play(states[0].name);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				return false;
			}
			s.time = s.speed < 0f ? 0f : s.length;
			return true;
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}

		public void Stop()
		{
			states.ForEach(s => s.enabled = false);
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.enabled = false;
			}
		}

		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}
	}

	/// <summary>Keeps its settings; plays no sound.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		bool _playing;

		public bool isPlaying
		{
			get { return _playing && (loop || clip == null || clip.length > 0f); }
		}

		public void Play()
		{
			_playing = clip != null;
		}

		public void Stop()
		{
			_playing = false;
		}

		public void Pause()
		{
			_playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}
}
