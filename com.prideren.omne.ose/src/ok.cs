using System;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	/// <summary>  Page handler that performs no action.</summary>
	public class ok : OseStdPage
	{
		//  ----< construction >-----------------------------------------------

		/// <summary>  Constructor to create the object.</summary>
		public ok() : base()
		{
		}
		
		//  ----< page handler >-----------------------------------------------
		
		public override void OMrunPage (OMNEVerse oVerse, String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, String sLang)
		{

		}
	}
}
