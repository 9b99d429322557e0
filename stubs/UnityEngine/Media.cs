// Stand-in for the Unity engine (UnityEngine.dll): sound, lights, renderers, animators and
// cameras keep their values; nothing is drawn or heard. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Flare : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend = 1f, minDistance = 1f;
		double playingUntil = -1;

		/// <summary>Plays for the clip's length in real time.</summary>
		public void Play() => playingUntil = clip ? Engine.realTime + clip.length : -1;
		public bool isPlaying => Engine.realTime < playingUntil;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>The state last asked for by Play.</summary>
		public string state;

		public void Play(string stateName) => state = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Flare flare;
	}

	public class Renderer : Behaviour { }
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, aspect = 16f / 9f;

		/// <summary>Through the camera's position, rotation and field of view: (0,0) bottom left, (1,1)
		/// top right, z the distance in front.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0) * p.z;
			return new Vector3(0.5f + p.x / (h * aspect) / 2f, 0.5f + p.y / h / 2f, p.z);
		}
	}
}
