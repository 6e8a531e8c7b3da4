/// <summary>
/// This is a singleton class for plain objects: one instance per type, made on first use.
/// </summary>
public abstract class Singleton<T> where T : class, new()
{
	public static T Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new T();
			}
			return m_Instance;
		}
	}
	private static T m_Instance;
}
