// Stand-in for UnityEngine (outside code, the Unity engine): the platform side: application, screen,
// clock, keys, log, OnGUI labels, scenes, the profiler, attributes, and AndroidJavaClass/AndroidJavaObject
// standing in for the app's Android activity (each call it gets is printed).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		// the product is an Android app
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get; internal set; }
		public static string persistentDataPath { get; internal set; }
		public static string streamingAssetsPath { get; internal set; }
		public static string temporaryCachePath { get; internal set; }
		public static int targetFrameRate { get; set; }

		public static void Quit() { Engine.quitAsked = true; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Time
	{
		public static float realtimeSinceStartup { get { return (float)Engine.time; } }
	}

	public enum KeyCode { W, Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		// the player holds a key for one frame, so it is down in that frame
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	public static class GUILayout
	{
		public static void Label(string text) { Engine.gui.Add(text); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation { }

	public static class Profiler
	{
		/// <summary>
		/// Only a texture is counted, at four bytes per pixel, and any other object gives 0; Unity
		/// reports the memory of any object.
		/// </summary>
		public static int GetRuntimeMemorySize(Object o) { return o is Texture t ? t.width * t.height * 4 : 0; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("[android] " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

		public AndroidJavaClass(string className) { }

		// the app asks UnityPlayer for its currentActivity only
		public T GetStatic<T>(string fieldName) { return (T)(object)currentActivity; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// scenes are not part of this project: the request is printed
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Console.WriteLine("[scene] LoadSceneAsync(" + sceneName + ")");
			return new AsyncOperation();
		}
	}
}
