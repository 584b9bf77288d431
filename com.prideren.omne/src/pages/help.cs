/*
 * Lists the pages of external encyclopaedias, grouped by category, and appends the list to the
 * reply. If an MNM_ENC_NAME field is present, only that encyclopaedia is dumped, and a name that
 * is not found raises OM_ProgError. Otherwise every encyclopaedia in the verse is dumped, with a
 * blank line after each. dumpSpecifiedEncInfo writes nothing for an encyclopaedia that is not
 * OM_EXTERNAL, and CategoryEntry pairs a category name with its sorted page names.
 */
namespace com.prideren.omne.pages
{
	using System.Text;
	using OMEnc = com.prideren.omne.om.OMEnc;
	using OMError = com.prideren.omne.om.OMError;
	using OMErrors = com.prideren.omne.om.OMErrors;
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMFieldIds = com.prideren.omne.om.OMFieldIds;
	using OMPage = com.prideren.omne.om.OMPage;

	public class help : OMPage
	{
		public help()
		{
		}


		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			StringBuilder sbPageText = new StringBuilder(PRO_sPageBuffSize);
			OMNM oNM = new OMNM();

			string sEncName = "";
			OMEnc oEnc = null;
			System.Collections.IEnumerator oItr = null;
			bool bEncNmPresent = false;

			if (sLang.CompareTo(OMError.OM_English) != 0)
			{
				return;
			}

			// The field count is checked first, because getParam is used only when the field is
			// present; without the field, the page lists everything.
			if (oReadNM.OMgetFieldCount(OMFieldIds.MNM_ENC_NAME) > 0)
			{
				sEncName = OMPage.getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

				if ((oEnc = oVerse.OMgetEnc(sEncName)) == null)
				{
					throw OMErrors.OMcreate(OMError.OM_ProgError, this, "help");
				}
				bEncNmPresent = true;
			}

			if (bEncNmPresent)
			{
				dumpSpecifiedEncInfo(oEnc, sbPageText);
			}
			else
			{
				oItr = oVerse.OMgetEncList().GetEnumerator();
				while (oItr.MoveNext())
				{
					oEnc = (OMEnc) oItr.Current;
					dumpSpecifiedEncInfo(oEnc, sbPageText);
					// This extra blank line is added even for encyclopaedias that the dump
					// skipped.
					sbPageText.Append("\n");
				}
			}
			OMPage.appendText(oWriteMsg, oNM, sbPageText.ToString());
		}


		/// <summary>
		/// Builds the page groups in one pass and prints them in a second. Categories appear in the
		/// order in which their first page is met, while the pages inside each category are printed
		/// in the key order of a SortedList.
		/// </summary>
		protected internal virtual void dumpSpecifiedEncInfo(OMEnc oEnc, StringBuilder oData)
		{
			System.Collections.IEnumerator oItr;

			string sName, sCat;

			System.Collections.IList oSrtdCatLst = new System.Collections.ArrayList();

			// Only external encyclopaedias are described; for any other type the method returns
			// before writing even the header.
			if (oEnc.OMgetType() != OMEnc.OM_EXTERNAL)
			{
				return;
			}

			oData.Append(" Encyclopaedia Name : " + oEnc.OMgetName() + "\n");
			oData.Append("        Subscribers : " + oEnc.OMgetRefCount() + "\n");
			oData.Append("\n");

			if ((oItr = oEnc.OMgetPageList().GetEnumerator()) != null)
			{
				while (oItr.MoveNext())
				{
					sName = (string) oItr.Current;
					sCat = ((OMPage) oEnc.OMgetObject(sName)).OMgetCategory();

					System.Collections.IDictionary oSrtdPgs = null;

					bool bFound = false;
					// The search is linear over the categories seen so far, matching each category
					// name exactly.
					for (int i = 0; i < oSrtdCatLst.Count; i++)
					{
						CategoryEntry oCatEntry = (CategoryEntry) oSrtdCatLst[i];
						if (oCatEntry.PUB_sCategory.CompareTo(sCat) == 0)
						{
							oSrtdPgs = oCatEntry.PUB_oPages;
							bFound = true;
							break;
						}
					}

					if (!bFound)
					{
						oSrtdPgs = new System.Collections.SortedList();
						oSrtdCatLst.Add(new CategoryEntry(oSrtdPgs, sCat));
					}

					// SortedList.Add throws an ArgumentException if the same page name is added
					// twice to one category. Only the keys are used, so the value is null.
					oSrtdPgs.Add(sName, null);
				}

				// Walk once again through the list of categories to do the actual dump
				for (int i = 0; i < oSrtdCatLst.Count; i++)
				{
					CategoryEntry oCatEntry = (CategoryEntry) oSrtdCatLst[i];
					oData.Append("Page category : " + oCatEntry.PUB_sCategory);
					oData.Append("\n\n");
					System.Collections.IDictionary oSrtdPgs = oCatEntry.PUB_oPages;
					// The SortedList keys come back sorted, so pages added in the order b, a are
					// printed as a, b.
					System.Collections.IEnumerator pgItr = oSrtdPgs.Keys.GetEnumerator();
					while (pgItr.MoveNext())
					{
						sName = (string) pgItr.Current;
						oData.Append("              " + sName + "\n");
					}
					oData.Append("\n");
				}
			}
		}
	}

	/// <summary>
	/// Holds the dictionary of page names for one category together with the category's name. This
	/// keeps the categories in the order in which they were first met, inside an ordinary list.
	/// </summary>
	class CategoryEntry
	{
		internal CategoryEntry(System.Collections.IDictionary oPages, string sCategory)
		{
			PUB_oPages = oPages;
			PUB_sCategory = sCategory;
		}
		public System.Collections.IDictionary PUB_oPages;
		public string PUB_sCategory;
	}
}
