using System;

namespace ZalviTix
{
	/// <summary>
	/// Growing byte buffer that frame heads and bodies are written into, little-endian.
	/// </summary>
	public class BuffBuilder
	{
		private byte[] m_buff;

		private int m_len = 0;

		public BuffBuilder(int size)
		{
			m_buff = new byte[size > 0 ? size : 16];
		}

		private void Grow(int more)
		{
			if (m_len + more <= m_buff.Length) {
				return;
			}
			Array.Resize(ref m_buff, Math.Max(m_buff.Length * 2, m_len + more));
		}

		public void PushUint16(ushort v)
		{
			Grow(2);
			m_buff[m_len++] = (byte)v;
			m_buff[m_len++] = (byte)(v >> 8);
		}

		public void PushUint32(uint v)
		{
			Grow(4);
			m_buff[m_len++] = (byte)v;
			m_buff[m_len++] = (byte)(v >> 8);
			m_buff[m_len++] = (byte)(v >> 16);
			m_buff[m_len++] = (byte)(v >> 24);
		}

		public void PushUint(uint v)
		{
			PushUint32(v);
		}

		public void PushInt(int v)
		{
			PushUint32((uint)v);
		}

		/// <summary>
		/// A null array adds nothing, as for a message without a body.
		/// </summary>
		public void PushBytes(byte[] buf)
		{
			if (buf == null) {
				return;
			}
			PushRangeBuff(buf, buf.Length);
		}

		/// <summary>
		/// Adds the first len bytes of buf.
		/// </summary>
		public void PushRangeBuff(byte[] buf, int len)
		{
			Grow(len);
			Array.Copy(buf, 0, m_buff, m_len, len);
			m_len += len;
		}

		/// <summary>
		/// A copy of the bytes pushed so far.
		/// </summary>
		public byte[] GetBuff()
		{
			byte[] ret = new byte[m_len];
			Array.Copy(m_buff, ret, m_len);
			return ret;
		}

		public void Reset()
		{
			m_len = 0;
		}
	}
}
