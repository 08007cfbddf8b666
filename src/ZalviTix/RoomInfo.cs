/*
 * Describes one room member as an IMessage record: numeric fields, then namelen before a
 * fixed-width name, then a fixed-width title.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace ZalviTix{
	public class RoomInfo : IMessage{
		public int userid;
		public int level;
		public uint headid;
		public int state;
		public int bake;
		public uint namelen;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_CHAR_NAMELEN)]
		public string usernmae;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=Config.MAX_TITLE_LEN)]
		public string title;
	}
}
