/*
 * Gives each MonoBehaviour type T one lazily found scene instance, cached in a static field.
 * Exists checks quietly, while Instance logs an error and returns null when none is found.
 */
using UnityEngine;

public class Singleton<T>  : MonoBehaviour where T : MonoBehaviour
{
	public static bool Exists
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}

			return instance != null;
		}
	}

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));

				if (instance == null)
				{
					Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}
			}

			return instance;
		}
	}
	
	protected static T instance;
}
