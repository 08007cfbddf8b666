using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalviTix
{
	/// <summary>
	/// Encodes a message's public fields in declaration order, little-endian, packed; the IMessage
	/// head (kind and msgid) travels in the frame head, not in the body. int, uint and float take 4
	/// bytes, long 8, ushort 2, byte 1, and an int or byte marked MarshalAs I2 takes 2. A string
	/// marked ByValTStr takes SizeConst bytes; any other string takes the count that its length
	/// field holds (the uint before it, or the uint after it when the string comes first), UTF-8,
	/// zero-padded. An array marked ByValArray has SizeConst elements; any other array the count
	/// of the field before it. Nested classes are written inline.
	/// </summary>
	public class GenericBuilder
	{
		/// <summary>
		/// Takes any message object: the client passes its IMessage requests, the server stand-in
		/// its s2c replies.
		/// </summary>
		public static byte[] GenericsEncode(object msg)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			WriteObject(w, msg);
			w.Flush();
			return ms.ToArray();
		}

		/// <summary>
		/// Public instance fields, base class first, each class in declaration order.
		/// </summary>
		internal static FieldInfo[] Fields(Type t)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type b = t; b != null && b != typeof(object) && b != typeof(IMessage); b = b.BaseType) {
				FieldInfo[] own = b.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				Array.Sort(own, (x, y) => x.MetadataToken.CompareTo(y.MetadataToken));
				list.InsertRange(0, own);
			}
			return list.ToArray();
		}

		/// <summary>
		/// Byte count of a string field (the uint before it, else the uint after it) or element
		/// count of an array field (the uint or int before it). When decoding, the fields before it
		/// are already read and a length field after it still holds its initial value.
		/// </summary>
		internal static int SizeOf(object obj, FieldInfo[] fs, int i)
		{
			MarshalAsAttribute ma = fs[i].GetCustomAttribute<MarshalAsAttribute>();
			if (ma != null && (ma.Value == UnmanagedType.ByValTStr || ma.Value == UnmanagedType.ByValArray)) {
				return ma.SizeConst;
			}
			if (i > 0 && (fs[i - 1].FieldType == typeof(uint) || fs[i - 1].FieldType == typeof(int) && fs[i].FieldType.IsArray)) {
				return Convert.ToInt32(fs[i - 1].GetValue(obj));
			}
			if (i + 1 < fs.Length && fs[i + 1].FieldType == typeof(uint)) {
				return Convert.ToInt32(fs[i + 1].GetValue(obj));
			}
			return 0;
		}

		internal static bool IsI2(FieldInfo f)
		{
			MarshalAsAttribute ma = f.GetCustomAttribute<MarshalAsAttribute>();
			return ma != null && ma.Value == UnmanagedType.I2;
		}

		private static void WriteObject(BinaryWriter w, object obj)
		{
			FieldInfo[] fs = Fields(obj.GetType());
			for (int i = 0; i < fs.Length; i++) {
				Type t = fs[i].FieldType;
				object v = fs[i].GetValue(obj);
				if (t == typeof(string)) {
					byte[] bytes = new byte[SizeOf(obj, fs, i)];
					if (v != null) {
						byte[] s = Encoding.UTF8.GetBytes((string)v);
						Array.Copy(s, bytes, Math.Min(s.Length, bytes.Length));
					}
					w.Write(bytes);
				}
				else if (t.IsArray) {
					Array a = (Array)v;
					int n = SizeOf(obj, fs, i);
					for (int k = 0; k < n; k++) {
						WriteValue(w, t.GetElementType(), a != null && k < a.Length ? a.GetValue(k) : null, false);
					}
				}
				else {
					WriteValue(w, t, v, IsI2(fs[i]));
				}
			}
		}

		private static void WriteValue(BinaryWriter w, Type t, object v, bool i2)
		{
			if (v == null) {
				v = Activator.CreateInstance(t);
			}
			if (t == typeof(int)) {
				if (i2) w.Write((short)(int)v); else w.Write((int)v);
			}
			else if (t == typeof(byte)) {
				if (i2) w.Write((short)(byte)v); else w.Write((byte)v);
			}
			else if (t == typeof(uint)) {
				w.Write((uint)v);
			}
			else if (t == typeof(float)) {
				w.Write((float)v);
			}
			else if (t == typeof(long)) {
				w.Write((long)v);
			}
			else if (t == typeof(ushort)) {
				w.Write((ushort)v);
			}
			else {
				WriteObject(w, v);
			}
		}
	}
}
