// Stand-in for the Unity engine: TextAsset (a text or binary file under Resources).
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes; }

		public byte[] bytes { get { return m_bytes; } }
		public string text
		{
			get
			{
				bool bom = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF;
				return bom ? Encoding.UTF8.GetString(m_bytes, 3, m_bytes.Length - 3) : Encoding.UTF8.GetString(m_bytes);
			}
		}
		public override string ToString() { return text; }
	}
}
