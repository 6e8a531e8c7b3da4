/*
 * Searches depth-first under root, including inactive objects, and returns the first child whose
 * name matches, trying each child before its siblings. Root itself is never matched. For example,
 * with children A (holding B) and B, A's inner B is found first. Returns null when root is null or
 * nothing matches.
 */
using UnityEngine;

/// <summary>
/// 通用工具
/// </summary>
public class CommonUtils
{
	/// <summary>
	/// 按名字查找root下的子物体，未激活的也查找
	/// </summary>
	public static GameObject GetGameObjectByName(string name, GameObject root)
	{
		if (root == null)
		{
			return null;
		}
		for (int i = 0; i < root.transform.childCount; i++)
		{
			GameObject child = root.transform.GetChild(i).gameObject;
			GameObject found = child.name == name ? child : GetGameObjectByName(name, child);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// 按名字查找root下的子物体上的组件
	/// </summary>
	public static T GetComponentByName<T>(string name, GameObject root) where T : Component
	{
		GameObject found = GetGameObjectByName(name, root);
		return found == null ? null : found.GetComponent<T>();
	}
}
