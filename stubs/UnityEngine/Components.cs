// Stand-in for Unity's engine: sound, pictures, animation, camera, bodies and renderers. What a player
// would see or hear is printed, one line each, on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class Texture : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play() { Console.WriteLine("music: " + clip.name); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound: " + clip.name); }
	}

	public class Animator : Component
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name) { integers.TryGetValue(name, out int value); return value; }
	}

	public class Camera : Component
	{
		public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
	}

	// The physics that would raise it is not rebuilt: a host or a test hands it to SendMessage.
	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
	}

	// Not integrated: the velocity is only kept.
	public class Rigidbody2D : Component
	{
		public Vector3 velocity;
	}

	public class Renderer : Component
	{
		public int sortingLayerID, sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class ParticleSystem : Component { }

	public class ParticleSystemRenderer : Renderer { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}

namespace UnityEngine.UI
{
	public class RawImage : Component
	{
		Texture shown;

		public Texture texture
		{
			get { return shown; }
			set { shown = value; Console.WriteLine(gameObject.name + ": " + value.name); }
		}
	}
}
