/*
 * Base of a scene manager reached as Singleton<T>.Instance or T.Instance: the scene's object of
 * that type, looked up once and kept until it is destroyed.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = (T)FindObjectOfType(typeof(T), true);
			return instance;
		}
	}
}
