using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// Risk alert state of an account or position, worst first (the grids rank them "0" to "3").
	/// </summary>
	[Serializable]
	public enum RMSAlertType
	{
		Red,
		Yellow,
		Green,
		Gray
	}
}
