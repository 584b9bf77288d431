/*
 * Pairs one key with its string values; the list starts empty.
 */
using System.Collections.Generic;

namespace com.welteno.gallero
{
	public class SystemVals
	{
		public string PUB_sKey = null;
		public List<string> PUB_oVals = new List<string>();
	}
}
