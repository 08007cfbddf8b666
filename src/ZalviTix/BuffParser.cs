using System;

namespace ZalviTix
{
	/// <summary>
	/// Reads frame heads and bodies from the front of a byte array, little-endian.
	/// </summary>
	public class BuffParser
	{
		private byte[] m_buff;

		private int m_pos = 0;

		public BuffParser(byte[] buf)
		{
			m_buff = buf;
		}

		public ushort PopUint16()
		{
			ushort v = (ushort)(m_buff[m_pos] | (m_buff[m_pos + 1] << 8));
			m_pos += 2;
			return v;
		}

		public uint PopUint32()
		{
			uint v = (uint)(m_buff[m_pos] | (m_buff[m_pos + 1] << 8) | (m_buff[m_pos + 2] << 16) | (m_buff[m_pos + 3] << 24));
			m_pos += 4;
			return v;
		}

		public int PopInt()
		{
			return (int)PopUint32();
		}

		public byte[] PopBytes(int len)
		{
			byte[] ret = new byte[len];
			Array.Copy(m_buff, m_pos, ret, 0, len);
			m_pos += len;
			return ret;
		}
	}
}
