/*
 * Holds one MonoBehaviour in a static field shared by all code.
 */
using UnityEngine;

public class Global
{
	public static MonoBehaviour Mono;
}
