// Stand-in for UnityEngine (outside code, the Unity engine): the built-in components the app uses.
// Camera: a pinhole projection from its transform; Render fills its target with its background colour.
// Physics.Raycast tests BoxColliders as axis-aligned boxes. Animation plays the named clips of the
// art for their length (a looping clip keeps playing); AudioSource plays clips for their length;
// ParticleSystem is alive for its duration. All time is the stand-in clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderingPath { VertexLit, Forward, DeferredLighting }

	public sealed class Camera : Behaviour
	{
		internal float fieldOfView = 60f;
		internal Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize { get; set; } = 5f;
		public RenderingPath renderingPath { get; set; }
		public RenderTexture targetTexture { get; set; }

		// the first live camera tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera c = go.activeInHierarchy && go.tag == "MainCamera" ? go.GetComponent<Camera>() : null;
					if (c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		Rect Pixels { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect px = Pixels;
			float nx = v.x / (v.z * Tan * px.width / px.height), ny = v.y / (v.z * Tan);
			return new Vector3(px.x + (nx + 1f) / 2f * px.width, px.y + (ny + 1f) / 2f * px.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect px = Pixels;
			float nx = (position.x - px.x) / px.width * 2f - 1f, ny = (position.y - px.y) / px.height * 2f - 1f;
			Vector3 dir = new Vector3(nx * Tan * px.width / px.height, ny * Tan, 1f);
			return new Ray(transform.position, transform.rotation * dir);
		}

		public void Render()
		{
			// With no target texture this does nothing; Unity then renders to the screen.
			if (targetTexture != null)
			{
				targetTexture.Fill(backgroundColor);
			}
		}
	}

	public sealed class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				// go.layer is not checked, so objects on the Ignore Raycast layer are hit too;
				// Unity's Raycast skips them by default.
				BoxCollider box = go.activeInHierarchy ? go.GetComponent<BoxCollider>() : null;
				if (box == null || !box.enabled)
				{
					continue;
				}
				Vector3 scale = go.transform.lossyScale;
				Vector3 mid = go.transform.position;
				Vector3 half = Vector3.Scale(scale, box.size) * 0.5f;
				// near starts at 0, so a box holding the ray's origin counts as hit at distance 0;
				// Unity's Raycast does not detect a collider the ray starts inside.
				float near = 0f, far = float.MaxValue;
				if (Slab(ray.origin.x, ray.direction.x, mid.x, half.x, ref near, ref far)
					&& Slab(ray.origin.y, ray.direction.y, mid.y, half.y, ref near, ref far)
					&& Slab(ray.origin.z, ray.direction.z, mid.z, half.z, ref near, ref far)
					&& near < nearest)
				{
					nearest = near;
					hitInfo.collider = box;
				}
			}
			return nearest < float.MaxValue;
		}

		static bool Slab(float origin, float dir, float mid, float half, ref float near, ref float far)
		{
			half = Math.Abs(half);
			if (Math.Abs(dir) < 1e-9f)
			{
				return Math.Abs(origin - mid) <= half;
			}
			float a = (mid - half - origin) / dir, b = (mid + half - origin) / dir;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}

	public sealed class AnimationClip : Object
	{
		internal float clipLength;
		internal bool loop;

		public float length { get { return clipLength; } }
	}

	public sealed class AnimationState
	{
		internal AnimationState(string name) { this.name = name; }

		public string name { get; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationClip> clipList = new List<AnimationClip>();
		[NonSerialized] AnimationClip current;
		[NonSerialized] double since;

		// the art's clips: name:length[:loop],...
		internal string clips
		{
			set
			{
				clipList = new List<AnimationClip>();
				foreach (string spec in value.Split(','))
				{
					string[] p = spec.Split(':');
					clipList.Add(new AnimationClip { name = p[0], clipLength = Art.Number(p[1]), loop = p.Length > 2 && p[2] == "loop" });
				}
			}
		}

		internal AnimationClip Playing
		{
			get { return current != null && (current.loop || Engine.time < since + current.length - 1e-9) ? current : null; }
		}

		public bool isPlaying { get { return Playing != null; } }

		public bool IsPlaying(string name) { return Playing != null && Playing.name == name; }

		public void Play(string animation)
		{
			// An unknown name makes current null here, which stops the playing clip; Unity's Play
			// instead returns false and leaves the current clip playing.
			current = GetClip(animation);
			since = Engine.time;
		}

		public void Stop(string name)
		{
			if (IsPlaying(name))
			{
				current = null;
			}
		}

		public AnimationClip GetClip(string name) { return clipList.Find(c => c.name == name); }

		public IEnumerator GetEnumerator()
		{
			foreach (AnimationClip clip in clipList)
			{
				yield return new AnimationState(clip.name);
			}
		}
	}

	public sealed class AudioSource : Behaviour
	{
		[NonSerialized] readonly List<KeyValuePair<AudioClip, double>> shots = new List<KeyValuePair<AudioClip, double>>();

		public float volume { get; set; } = 1f;

		public void PlayOneShot(AudioClip clip) { shots.Add(new KeyValuePair<AudioClip, double>(clip, Engine.time)); }

		public void Stop() { shots.Clear(); }

		internal List<AudioClip> Playing
		{
			get
			{
				shots.RemoveAll(s => Engine.time >= s.Value + s.Key.length - 1e-9);
				return shots.ConvertAll(s => s.Key);
			}
		}
	}

	public sealed class ParticleSystem : Component
	{
		internal float duration = 1f;
		[NonSerialized] double born;

		internal override void Awoken() { born = Engine.time; }

		public bool IsAlive() { return awoken && Engine.time < born + duration - 1e-9; }
	}
}
