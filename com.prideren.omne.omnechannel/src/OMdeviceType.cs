namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Device types for OMNEVerse.OMgetDeviceInState: any device, or an I/O (transport) device.
	/// </summary>
	public enum OMdeviceType
	{
		OMDEV_CHANNEL_INFO_BIT = 2,
		OMDEV_BASE_BIT = 6
	}
}
