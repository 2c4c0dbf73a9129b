// Stand-in for NGUI's EventDelegate: a callback, or a parameterless method of a MonoBehaviour found by name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	private MonoBehaviour mTarget;
	private string mMethodName;
	private Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>Runs the callback; false when there is nothing to run.</summary>
	public bool Execute()
	{
		if (mCallback == null && !ReferenceEquals(mTarget, null) && !string.IsNullOrEmpty(mMethodName))
		{
			// Private methods of base classes are found by walking up the types, as NGUI does.
			for (System.Type type = mTarget.GetType(); type != null && mCallback == null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(mMethodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
					null, System.Type.EmptyTypes, null);
				if (method != null) mCallback = (Callback)method.CreateDelegate(typeof(Callback), mTarget);
			}
			if (mCallback == null) Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
		}
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null) list[i].Execute();
		}
	}

	/// <summary>Makes the callback the only entry of the list.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public override string ToString()
	{
		if (mCallback != null && ReferenceEquals(mTarget, null)) return mCallback.Method.DeclaringType + "/" + mCallback.Method.Name;
		return ReferenceEquals(mTarget, null) ? "[delegate]" : mTarget.GetType() + "/" + mMethodName;
	}
}
