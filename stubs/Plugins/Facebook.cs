// Stand-in for the Facebook SDK's loader: the platform loader hands its implementation to FB when it starts.
using System;
using UnityEngine;
using Facebook;

public static class FB
{
	public static IFacebook FacebookImpl;

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start()
		{
			FacebookImpl = fb;
			Console.WriteLine("[facebook] loader hands " + FacebookImpl.GetType().Name + " to FB");
		}
	}
}

namespace Facebook
{
	public interface IFacebook { }

	public class IOSFacebook : MonoBehaviour, IFacebook { }

	// The SDK's components live on one object that survives scene loads.
	public static class FBComponentFactory
	{
		const string c_objectName = "UnityFacebookSDKPlugin";

		public static T GetComponent<T>() where T : MonoBehaviour
		{
			GameObject go = GameObject.Find(c_objectName);
			if (go == null)
			{
				go = new GameObject(c_objectName);
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			T component = go.GetComponent<T>();
			if (component == null)
				component = go.AddComponent<T>();
			return component;
		}
	}
}
