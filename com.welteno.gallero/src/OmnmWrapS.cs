using com.prideren.omne.om;

namespace com.welteno.gallero
{
	public delegate void OmnmWrapS(OMNM oMnm, string sArg);
}
