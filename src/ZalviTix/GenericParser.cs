using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace ZalviTix
{
	/// <summary>
	/// Decodes a message body in the layout that GenericBuilder writes. Strings end at the first
	/// zero byte.
	/// </summary>
	public class GenericParser
	{
		public static T GenericsDecode<T>(byte[] buff)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(buff));
			return (T)ReadObject(r, typeof(T));
		}

		private static object ReadObject(BinaryReader r, Type type)
		{
			object obj = Activator.CreateInstance(type);
			FieldInfo[] fs = GenericBuilder.Fields(type);
			for (int i = 0; i < fs.Length; i++) {
				Type t = fs[i].FieldType;
				if (t == typeof(string)) {
					byte[] bytes = r.ReadBytes(GenericBuilder.SizeOf(obj, fs, i));
					int end = Array.IndexOf(bytes, (byte)0);
					fs[i].SetValue(obj, Encoding.UTF8.GetString(bytes, 0, end < 0 ? bytes.Length : end));
				}
				else if (t.IsArray) {
					Array a = Array.CreateInstance(t.GetElementType(), GenericBuilder.SizeOf(obj, fs, i));
					for (int k = 0; k < a.Length; k++) {
						a.SetValue(ReadValue(r, t.GetElementType(), false), k);
					}
					// A fixed-size array keeps the entries its count field before it says are filled
					// (the callbacks take Length as the number of cars, materials, friends...).
					if (i > 0 && fs[i].GetCustomAttribute<System.Runtime.InteropServices.MarshalAsAttribute>() != null && (fs[i - 1].FieldType == typeof(uint) || fs[i - 1].FieldType == typeof(int)) && Convert.ToInt32(fs[i - 1].GetValue(obj)) < a.Length) {
						Array filled = Array.CreateInstance(t.GetElementType(), Math.Max(0, Convert.ToInt32(fs[i - 1].GetValue(obj))));
						Array.Copy(a, filled, filled.Length);
						a = filled;
					}
					fs[i].SetValue(obj, a);
				}
				else {
					fs[i].SetValue(obj, ReadValue(r, t, GenericBuilder.IsI2(fs[i])));
				}
			}
			return obj;
		}

		private static object ReadValue(BinaryReader r, Type t, bool i2)
		{
			if (t == typeof(int)) {
				return i2 ? (int)r.ReadInt16() : r.ReadInt32();
			}
			if (t == typeof(byte)) {
				return i2 ? (byte)r.ReadInt16() : r.ReadByte();
			}
			if (t == typeof(uint)) {
				return r.ReadUInt32();
			}
			if (t == typeof(float)) {
				return r.ReadSingle();
			}
			if (t == typeof(long)) {
				return r.ReadInt64();
			}
			if (t == typeof(ushort)) {
				return r.ReadUInt16();
			}
			return ReadObject(r, t);
		}
	}
}
