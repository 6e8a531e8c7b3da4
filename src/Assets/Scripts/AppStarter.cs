/*
 * Bootstraps the app: keeps the screen awake, turns vsync off for a 30 fps target, and adds GMApp
 * to this object. Each frame it feeds an on-screen FPS counter, and it quits when Escape is
 * pressed twice within about a second.
 */
using System.Collections;
using UnityEngine;

public class AppStarter : MonoBehaviour
{
	private float updateInterval = 0.5f;
	private float lastInterval;
	private int frames;
	private float fps;
	private float timeNow;
	private int escapeTimes = 0;

	private void Awake()
	{
		Logger.Log("V1.0.1");
	}

	private void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;
		this.lastInterval = Time.realtimeSinceStartup;
		base.gameObject.AddComponent<GMApp>();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.escapeTimes++;
			// The coroutine started by the first press clears the count one second later, so a
			// second press must come within that second to quit.
			base.StartCoroutine("ResetTimes");
			if (this.escapeTimes > 1)
			{
				Application.Quit();
			}
		}
		this.SetupFPS();
	}

	private IEnumerator ResetTimes()
	{
		yield return new WaitForSeconds(1f);
		this.escapeTimes = 0;
		yield break;
	}

	private void OnGUI()
	{
		GUILayout.Label(">>>> FPS:" + this.fps.ToString("f2"));
	}

	private void SetupFPS()
	{
		this.frames++;
		this.timeNow = Time.realtimeSinceStartup;
		if (this.timeNow > this.lastInterval + this.updateInterval)
		{
			// The average is taken over at least half a second of real time. For example, 16
			// frames over 0.53 s gives about 30.19 fps.
			this.fps = this.frames / (this.timeNow - this.lastInterval);
			this.frames = 0;
			this.lastInterval = this.timeNow;
		}
	}
}
