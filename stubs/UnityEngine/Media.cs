// Engine stand-in (not Unity): animation, sound, lights, cameras and UI keep their state for the
// scripts and the host to read; nothing is drawn or heard. Sounds are written to the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		string state = "";

		public void SetFloat(string name, float value) => floats[name] = value;
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat(name);
			floats[name] = current + (value - current) * Math.Min(1, deltaTime / dampTime);
		}
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
		public void SetBool(string name, bool value) => bools[name] = value;
		/// <summary>Also reads a trigger, as Unity's does.</summary>
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetInteger(string name, int value) => ints[name] = value;
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		/// <summary>
		/// A trigger stays set until ResetTrigger, because no transition consumes it here as
		/// Unity's would.
		/// </summary>
		public void SetTrigger(string name) => bools[name] = true;
		public void ResetTrigger(string name) => bools[name] = false;
		public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
		public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out float v) ? v : 0;
		public void Play(string stateName) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
	}

	public class ScriptableObject : Object { }

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	/// <summary>Legacy animation: a clip plays for its length; a clip never added is a blank one of length 0.</summary>
	public class Animation : Behaviour
	{
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		string current = "";
		double end;

		/// <summary>Host: the art's clips.</summary>
		public void AddClip(AnimationClip clip, string newName) { clip.name = newName; clips.Add(clip); }
		/// <summary>
		/// An unknown name gives a new blank clip of length 0 here, where Unity returns null.
		/// </summary>
		public AnimationClip GetClip(string name) => clips.FirstOrDefault(c => c.name == name) ?? new AnimationClip { name = name };
		public bool Play() => Play(clips.Count > 0 ? clips[0].name : "");
		public bool Play(string animation)
		{
			current = animation;
			// This always returns true, even for a clip that was never added; Unity returns false
			// when the animation cannot be played.
			end = Engine.now + GetClip(animation).length;
			return true;
		}
		public void CrossFade(string animation) => Play(animation);
		public void Stop() => end = Engine.now;
		public bool isPlaying => Engine.now < end;
		public bool IsPlaying(string name) => current == name && isPlaying;
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		double end;
		public bool isPlaying => enabled && Engine.now < end;
		public void Play()
		{
			Debug.Log("Play " + clip?.name);
			end = Engine.now + (clip?.length ?? 0);
		}
		public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip?.name);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Debug.Log("PlayClipAtPoint " + clip?.name + " " + position);
		internal override void OnEnabled() { if (playOnAwake && clip != null) Play(); }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class Light : Behaviour { public float intensity { get; set; } = 1; }
	public class Material : Object { public Vector2 mainTextureOffset { get; set; } }
	public class ParticleSystem : Component { public void Emit(int count) => Console.WriteLine($"Emit {count} {name}"); }
	public class Renderer : Component { public bool enabled { get; set; } = true; }
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public static Camera main => Engine.Scene().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"DrawSphere {center} {radius}");
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		float _alpha = 1;
		public float alpha { get => _alpha; set => _alpha = Mathf.Clamp(value, 0, 1); }
		public bool interactable = true;
	}

	public class Sprite : Object { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		/// <summary>Host: a click.</summary>
		public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
	}

	public class Text : Behaviour { public string text = ""; }

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool autoBraking = true;
		Vector3? destination;
		bool stopped;

		public bool SetDestination(Vector3 target)
		{
			if (!Running) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
			destination = target;
			return true;
		}
		public void Stop() => stopped = true;
		public void Resume() => stopped = false;
		internal override void OnEnabled() { destination = null; stopped = false; } // switched on again: placed anew, no path

		internal void Move(float deltaTime)
		{
			if (!Running || stopped || destination == null) return;
			Vector3 way = destination.Value - transform.position;
			// The agent moves in a straight line at constant speed and turns at once to face its
			// way, ignoring the NavMesh, acceleration and autoBraking, unlike Unity's path
			// following.
			transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * deltaTime);
			way.y = 0;
			if (way.sqrMagnitude > 1e-6f) transform.forward = way;
		}
	}
}
