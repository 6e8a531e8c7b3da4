/*
 * Forwards each Unity frame's Update to ModuleManager's shared instance.
 */
using UnityEngine;

public class GlobalTimer : MonoBehaviour
{
	private void Update()
	{
		ModuleManager.Instance.Update();
	}
}
