/*
 * Lazily supplies one component of type T per type argument. Each read of Instance searches the
 * scene for a T, then for a GameObject named with an underscore prefix, then tries a prefab loaded
 * through ObjectManager from "Prefabs/", and finally builds an empty GameObject with T added.
 * After the application quits, it returns null instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	#region Variables
	static bool mIsApplicationQuitting = false;
    public static string singletonName = string.Empty;
	private static T mInstance;
	#endregion

	#region Properties
    public static T Instance {
		get {
            if(singletonName == string.Empty) singletonName = typeof(T).ToString();

			string goName = "_" + singletonName;

			if (mIsApplicationQuitting) {
				Debug.LogError("Singleton '" + goName + "' has already been destroyed and won't be created again. Returning null.");
				return null;
			}

            // This search runs on every read and overwrites the cached field, so a destroyed
            // instance is replaced by whatever is found or made now.
            mInstance = FindObjectOfType(typeof(T)) as T;
			if (mInstance == null)
			{
				GameObject instanceObj = GameObject.Find(goName);
				if(instanceObj == null) {
					// For a type whose name is Foo, this loads "Prefabs/Foo" and the copy is named
					// "_Foo".
					Object resource = ObjectManager.LoadResource("Prefabs/", singletonName);
					if(resource != null) {
						GameObject obj = Instantiate(resource) as GameObject;
						obj.name = goName;
						mInstance = obj.GetComponent<T>();
					} else {
	                    GameObject obj = new GameObject(goName);
	                    obj.transform.position = Vector3.zero;
	                    obj.AddComponent<T>();
	                    mInstance = obj.GetComponent<T>();
					}
				} else {
					mInstance = instanceObj.GetComponent<T>();
				}
			} else {
				mInstance.name = goName;
			}
			return mInstance;
		}
	}
	#endregion

	#region Interfaces
	/// <summary>
	/// The flag is static per T and set only as the application quits, so an instance destroyed
	/// before that, as on a scene change, is found or made again.
	/// </summary>
	protected virtual void OnApplicationQuit()
	{
		mIsApplicationQuitting = true;
	}
	#endregion
}
