/// <summary>Base of plain (non-component) singletons: one instance of T, made on first use.</summary>
public class TemplateSingleton<T> where T : class, new()
{
	private static T s_Instance;

	public static T GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new T();
		}
		return s_Instance;
	}
}
