// Stand-in for the Unity engine, written for this project: animation, sound, drawing, the UI and the
// application. Nothing is drawn or heard: sounds are written to the console, lines keep their points.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Component
	{
		public Dictionary<string, string> events = new Dictionary<string, string>(); //Clip name to the message its animation event sends
		public string playing; //Clip now playing

		//Plays the clip; when it starts, its animation event is sent to the object's scripts
		public void Play(string animation)
		{
			if(playing != animation)
			{
				playing = animation;
				if(events.TryGetValue(animation, out string message))
				{
					gameObject.Send(message);
				}
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + clip.name); //In place of speakers
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public class Material : Object
	{
		//Nothing is drawn, so the texture's scale has no effect
		public void SetTextureScale(string name, Vector2 scale)
		{
		}
	}

	public class LineRenderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count)
		{
			Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool blocksRaycasts = true;
		public bool interactable = true;
	}

	public static class Application
	{
		public static string persistentDataPath = "."; //Where saves go: the current folder unless set
		public static bool hasQuit; //Set by Quit, for the host to stop

		public static void Quit()
		{
			hasQuit = true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.Advertisements
{
	//Stand-in for the ad service: an ad is always ready unless a test says not, and showing one is counted
	public static class Advertisement
	{
		public static bool ready = true;
		public static int shown; //Ads shown so far

		public static bool IsReady()
		{
			return ready;
		}

		public static void Show()
		{
			shown++;
			Console.WriteLine("ad shown");
		}
	}
}

namespace UnityEngine.SceneManagement
{
	//Only named in a using line of the scripts
	public static class SceneManager
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	//Only named in a using line of the scripts
	public interface ISocialPlatform
	{
	}
}
