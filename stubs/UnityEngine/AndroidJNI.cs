// Stand-in for the Unity engine: raw JNI calls. There is no Java VM here: they do nothing.
using System;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => IntPtr.Zero;
	}

	public struct jvalue
	{
		public IntPtr l;
	}
}
