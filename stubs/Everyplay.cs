// Stand-in for Everyplay (outside code, a recording service): on stop it leaves its recording,
// screen-0.mp4, in a session folder under Application.temporaryCachePath, where the app looks for it.
// The recording is a blank placeholder.
using System;
using System.IO;
using UnityEngine;

public static class Everyplay
{
	static string session;

	public static void StartRecording() { session = "everyplay-" + DateTime.Now.Ticks; }

	public static void StopRecording()
	{
		if (session == null)
		{
			return;
		}
		string folder = Path.Combine(Application.temporaryCachePath, session);
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, "screen-0.mp4"), new byte[0]);
		session = null;
	}
}
