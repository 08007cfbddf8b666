namespace ZalviTix
{
	/// <summary>
	/// Fixed sizes of the wire messages' string and array fields.
	/// </summary>
	public class Config
	{
		public const int MAX_UID_SIZE = 64;

		/// <summary>
		/// The clients fill name buffers of 32 bytes (rename, search, choose_car).
		/// </summary>
		public const int MAX_CHAR_NAMELEN = 32;

		public const int MAX_Mail = 50;
	}
}
