namespace DeviceConfiguration
{
	/// <summary>
	/// The mode the application runs in.
	/// </summary>
	internal enum AppMode
	{
		/// <summary>
		/// Values are explicit, so reordering members never changes them.
		/// </summary>
		NormalMode = 0,
		SimpleMode = 1,
	}
}
