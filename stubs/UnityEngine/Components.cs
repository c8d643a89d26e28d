// Stand-in for the built-in components the game and NGUI touch: Camera, Collider, BoxCollider, Animation (with AnimationState), AudioSource.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public int cullingMask = -1;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>Orthographic: the screen's height spans 2 * orthographicSize world units around the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = (p.y / Screen.height * 2f - 1f) * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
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

		public float length
		{
			get { return clip != null ? clip.length : 0f; }
		}
	}

	/// <summary>Holds clips by name; playing one jumps to its end (nothing is drawn). On a placeholder, asking for a clip adds a blank one.</summary>
	public sealed class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		/// <summary>The default clip (Play()).</summary>
		public AnimationClip clip;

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

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(x => x.name == newName);
			states.Add(new AnimationState { clip = clip, name = newName });
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			if (!states.Exists(x => x.name == clip.name))
			{
				AddClip(clip, clip.name);
			}
			return Play(clip.name);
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
	}

	/// <summary>Keeps its settings; plays no sound, but a clip counts as playing for its length (always, when looping).</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool _playing;
		float _end;

		public bool isPlaying
		{
			get { return _playing && (loop || Time.time < _end); }
		}

		public void Play()
		{
			_playing = clip != null;
			_end = Time.time + (clip != null ? clip.length / (pitch > 0f ? pitch : 1f) : 0f);
		}
	}
}
