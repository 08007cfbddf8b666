// Stand-in for the Unity engine: JNI helper lookups. There is no Java VM here: they find nothing.
using System;

namespace UnityEngine
{
	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) => IntPtr.Zero;
		public static jvalue[] CreateJNIArgArray(object[] args) => new jvalue[args != null ? args.Length : 0];
	}
}
