using System;

namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// One time offset sample: half round trip and offset. Samples sort by round trip, shortest
	/// first, so calcOffset checks the most precise ones.
	/// </summary>
	public class OffSetElem : IComparable
	{
		public double _dRtt;
		public double _dOffSet;

		public OffSetElem(double dRtt, double dOffSet)
		{
			_dRtt = dRtt;
			_dOffSet = dOffSet;
		}

		public int CompareTo(object oObj)
		{
			return _dRtt.CompareTo(((OffSetElem)oObj)._dRtt);
		}
	}
}
