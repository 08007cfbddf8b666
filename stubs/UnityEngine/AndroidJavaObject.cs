// Stand-in for the Unity engine: a Java object reached through JNI. There is no Java VM here:
// calls do nothing and return default, except that an asked-for Java object is a blank one and
// the activity (currentActivity) is the channel SDK's stand-in (ChannelActivity).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		internal static T Blank<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
			return default(T);
		}

		public virtual void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => Blank<T>();
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => Blank<T>();
		public T GetStatic<T>(string fieldName) => fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new ChannelActivity() : Blank<T>();
		public IntPtr GetRawObject() => IntPtr.Zero;
		public IntPtr GetRawClass() => IntPtr.Zero;
		public void Dispose() { }
	}
}
