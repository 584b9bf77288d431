using com.prideren.omne.om;

namespace com.welteno.gallero
{
	public delegate void OmnmWrapWithRequest(OMNM oMnm, OMRequest oRequest);
}
