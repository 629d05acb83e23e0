using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Ixrebex/Utils/Management/ObjectManager")]
public class ObjectManager : MonoBehaviour {
	/// <summary>
	/// Cache of every load result, failed loads included (as null), searched by object name.
	/// </summary>
	private static List<Object> mResources = new List<Object>();

	#region Properties
	public static List<Object> Resource { get { return mResources; } set { mResources = value; } }
	#endregion

	public static Object LoadResource(string path, string prefabName) {
		Object obj = null;
		bool loaded = false;
		// The scan does not stop at the first hit, so if names repeat, the last match is returned.
		for (int i = 0; i < mResources.Count; i++) {
			if (mResources [i] != null && mResources [i].name == prefabName) {
				obj = mResources [i];
				loaded = true;
			}
		}
		// A null entry is never matched, so a failed load is retried and appended again on each
		// call.
		if (!loaded) {
			obj = Resources.Load(path + prefabName);
			mResources.Add(obj);
		}
		if (obj == null) {
			Debug.LogWarning("Unable to load resource with the name " + prefabName);
		}
		return obj;
	}

	public static void ClearResources() {
		// Loaded assets can't be destroyed: the cache lets go of every entry, failed loads too,
		// and the engine unloads the assets that nothing else uses.
		Debug.Log("Resources cleared.");
		mResources.Clear();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Sets the active state of the object.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="state">State.</param>
	public static void SetActive(GameObject obj, bool state) {
        if(obj != null) obj.SetActive(state);
	}

	/// <summary>
	/// Gets the state of the object.
	/// </summary>
	/// <returns><c>true</c>, if the object is active in the hierarchy, <c>false</c> otherwise.</returns>
	/// <param name="obj">Object.</param>
	public static bool Active(GameObject obj) {
		bool result = false;

		if(obj != null) result = obj.activeInHierarchy;

		return result;
	}

	/// <summary>
	/// Sets the state of the object.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="state">State.</param>
	public static void Active(GameObject obj, bool state) {
        if(obj != null) obj.SetActive(state);
	}

	/// <summary>
	/// Gets the number of children of the object.
	/// </summary>
	/// <returns>The child count, or 0 if the object is null.</returns>
	/// <param name="obj">Object.</param>
	public static int GetChildCount(Transform obj) {
		int result = 0;

		if(obj != null) result = obj.childCount;

		return result;
	}
}
