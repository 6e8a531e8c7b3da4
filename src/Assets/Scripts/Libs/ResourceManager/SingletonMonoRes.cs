using UnityEngine;

/// <summary>
/// This is a singleton class that can also be used with MonoBehaviour functionality for objects. 
/// </summary>
public abstract class SingletonMonoRes<T> : MonoBehaviour where T : SingletonMonoRes<T>
{
	protected SingletonMonoRes() { }

	public static T Instance { get { return m_Instance; } }
	private static T m_Instance;

	public virtual void Awake() { m_Instance = this as T; }
	public virtual void Start() {  }
	public virtual void Update() { }
	public virtual void OnDestroy() { m_Instance = null; }
}
