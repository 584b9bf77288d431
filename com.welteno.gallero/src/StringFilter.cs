using System;
using System.Collections;

namespace com.welteno.gallero
{
	/// <summary>
	/// Matches a text field against a list of values: exactly, or as a case-blind part of the
	/// text for a partial match. Entries marked ignore (a keyword carried along) do not narrow.
	/// </summary>
	[Serializable]
	public class StringFilter : BaseFilter
	{
		ArrayList PRI_aCompareParams;
		private int PRI_iPosition;

		public StringFilter()
		{
			PRI_aCompareParams = new ArrayList();
		}

		public void Add(CompareValues oCv)
		{
			PRI_aCompareParams.Add(oCv);
		}

		public override ArrayList getCompareParams()
		{
			return PRI_aCompareParams;
		}

		public override void setPosition(int iPosition)
		{
			PRI_iPosition = iPosition;
		}

		public override int getPosition()
		{
			return PRI_iPosition;
		}

		/// <summary>
		/// True when any entry matches; a filter holding ignored entries only lets every value
		/// through.
		/// </summary>
		public override bool compareContents(string sValue)
		{
			try
			{
				bool bAny = false;
				CompareValues oCv;
				string sCompare;
				if (sValue == null)
					sValue = String.Empty;
				for (int i = 0; i < PRI_aCompareParams.Count; i++)
				{
					oCv = (CompareValues)PRI_aCompareParams[i];
					if (oCv.PUB_bIgnore)
						continue;
					bAny = true;
					sCompare = oCv.PUB_oValue1 as string;
					if (sCompare == null)
						continue;
					if (oCv.PUB_bPartialMatch)
					{
						if (sValue.IndexOf(sCompare, StringComparison.OrdinalIgnoreCase) >= 0)
							return true;
					}
					else if (sValue == sCompare || sValue == (oCv.PUB_oValue2 as string))
					{
						return true;
					}
				}
				return !bAny;
			}
			catch
			{
				return false;
			}
		}
	}
}
