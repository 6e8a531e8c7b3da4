/*
 * Hands each message unchanged to Unity's Debug.Log or Debug.LogError.
 */
using UnityEngine;

/// <summary>
/// 日志输出
/// </summary>
public class Logger
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
