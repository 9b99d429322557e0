using UnityEngine;

/// <summary>
/// Base of the scripts that are used through one scene instance: I finds it with FindObjectOfType
/// and caches it, as the other scripts' Instance properties do.
/// </summary>
public class BMBSingleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _I;

	public static T I
	{
		get
		{
			if (_I == null)
			{
				_I = FindObjectOfType<T>();
			}
			return _I;
		}
	}
}
