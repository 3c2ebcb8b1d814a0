// Stand-in for the Unity engine's built-in components that the scripts touch: Animator (its state
// is set by the host, as the scene's animations would), Animation, AudioSource and AudioClip (no sound
// is made), ParticleSystem, renderers and Camera. Nothing is drawn.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		private readonly string state;

		internal AnimatorStateInfo (string state)
		{
			this.state = state;
		}

		public bool IsName (string name)
		{
			return name == state || name == "Base Layer." + state;
		}
	}

	public class Animator : Behaviour
	{
		private string state = string.Empty;

		public void Play (string stateName)
		{
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo (state);
		}
	}

	public class Animation : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public float length { get { return 0; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		private bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play ()
		{
			playing = true;
		}

		public void Pause ()
		{
			playing = false;
		}

		public void Stop ()
		{
			playing = false;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public void Play ()
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition (int index, Vector3 position)
		{
		}
	}

	/// <summary>Sees the world straight on: world x and y are screen pixels around its position.</summary>
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			return position - transform.position + new Vector3 (Screen.width / 2f, Screen.height / 2f, transform.position.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position + transform.position - new Vector3 (Screen.width / 2f, Screen.height / 2f, transform.position.z);
		}
	}
}
