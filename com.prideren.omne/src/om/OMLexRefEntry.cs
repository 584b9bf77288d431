/*
 * Holds one lexical-reference entry: the reference, the page it maps to, help text, a permission
 * level and a fully-qualified flag. All of these are fixed at construction and exposed only
 * through getters.
 */
using System;

namespace com.prideren.omne.om
{
	public class OMLexRefEntry : OMPrimal
	{
		private System.String PRI_sLexRef = null;
		private System.String PRI_sPage = null;
		private System.String PRI_sHelp = null;
		private int PRI_iPermissionLevel = 0;
		private bool PRI_bFullyQualified = false;
		
		/// <summary>
		/// Callers in this assembly create entries; OMLexedEnc checks the permission range before
		/// constructing one.
		/// </summary>
		protected internal OMLexRefEntry(System.String sLexRef, System.String sPage, System.String sHelp, int iPermissionLevel, bool bFullyQualified)
		{
			PRI_sLexRef = sLexRef;
			PRI_sPage = sPage;
			if (sHelp != null)
				PRI_sHelp = sHelp;
			else
				PRI_sHelp = null;
			PRI_iPermissionLevel = iPermissionLevel;
			PRI_bFullyQualified = bFullyQualified;
		}

        public virtual string OMgetPage()
		{
			return PRI_sPage;
		}
		
        public virtual string OMgetLexRef()
		{
			return PRI_sLexRef;
		}
		
        public virtual string OMgetHelp()
		{
			return PRI_sHelp;
		}

		public virtual int OMgetPermissionLevel()
		{
			return PRI_iPermissionLevel;
		}
		
		public virtual bool OMisFullyQualified()
		{
			return PRI_bFullyQualified;
		}
	}
}
