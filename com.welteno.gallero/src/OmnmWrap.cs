using com.prideren.omne.om;

namespace com.welteno.gallero
{
	public delegate void OmnmWrap(OMNM oMnm);
}
