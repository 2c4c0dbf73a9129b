// Stand-in for NGUI's NGUITools and UICamera: the helpers src/ calls, and message delivery by name.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The main camera, else any camera; null when there is none.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		Camera cam = Camera.main;
		if (cam != null) return cam;
		return Object.FindObjectOfType(typeof(Camera)) as Camera;
	}

	/// <summary>A new empty child ("New Game Object") under parent.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(go, parent);
		return go;
	}

	/// <summary>A clone of prefab, named as the prefab, under parent, at its origin, unrotated, scale one.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null)
		{
			go.name = prefab.name;
			Attach(go, parent);
		}
		return go;
	}

	static void Attach(GameObject go, GameObject parent)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>A child named "Sprite" holding a 100x100 UISprite.</summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth)
	{
		GameObject child = AddChild(go);
		child.name = "Sprite";
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.width = 100;
		sprite.height = 100;
		sprite.depth = depth;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>Takes every child out of t at once and destroys it (at the end of the frame).</summary>
	public static void DestroyChildren(Transform t)
	{
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>The object last pressed; the host or a test sets it (no touch is ever ray-cast here).</summary>
	public static GameObject selectedObject { get; set; }

	/// <summary>Sends the message funcName (OnClick, OnPress...) to go, private methods too, if go is active.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
