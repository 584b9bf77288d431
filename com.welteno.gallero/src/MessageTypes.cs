namespace com.welteno.gallero
{
	/// <summary>
	/// Codes an order carries: its completion type once done (OrderRecord.CI_COMPLETIONTYPE) and
	/// the status text while it waits to be released.
	/// </summary>
	public class MessageTypes
	{
		public const string CG_COMPTYPEFILLED = "F";
		public const string CG_COMPTYPEPARTIALCANCELLED = "PFBC";
		public const string CG_COMPTYPEPARTIALREJECTED = "PFBR";
		public const string CG_COMPTYPEPARTIALFAILED = "PFBF";
		public const string CG_COMPTYPECANCELLED = "C";
		public const string CG_COMPTYPEREJECTED = "R";
		public const string CG_COMPTYPESTOPPED = "S";
		public const string CG_COMPTYPEFAILED = "FA";
		public const string CG_COMPTYPEUNKNOWN = "U";
		public const string CG_COMPTYPETUI = "TUI";
		public const string CG_COMPTYPESYSREJECTED = "SYS";
		public const string CG_COMPTYPEOCOCANCELLED = "OCOC";

		public const string CG_STATUSTYPEOPENPENDING = "open pending";
	}
}
