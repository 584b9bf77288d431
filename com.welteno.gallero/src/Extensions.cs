/*
 * String and OMNM helpers: spacing out capitalised words, and flattening a message's fields into
 * one text line that can be written to the console.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	public static class Extensions
	{
		#region string

		public static string ToFriendlyCase(this string sString)
		{
			try
			{
				// Puts a space before each uppercase letter except the first character, e.g.
				// "ChartTimer" becomes "Chart Timer"; any exception returns the input unchanged.
				return Regex.Replace(sString, "(?!^)([A-Z])", " $1");
			}
			catch
			{
				return sString;
			}
		}

		#endregion

		#region OMNM

		public static string Dump(this OMNM oMnm)
		{
			try
			{
				System.Text.StringBuilder oBuilder = new System.Text.StringBuilder();
				// A value under field id 0 marks the message as a request and adds the prefix.
				if (oMnm.OMgetFieldCount(0) > 0)
				{
					oBuilder.Append("Request> ");
				}
				System.Collections.IList oFids = oMnm.OMgetFieldList();
				for (int i = 0; i < oFids.Count; ++i)
				{
					int iFid = (int)oFids[i];
					for (int j = 0, oCount = oMnm.OMgetFieldCount(iFid); j < oCount; ++j)
					{
						string sVal = oMnm.OMgetDataString(iFid, j);
						if (!string.IsNullOrEmpty(sVal))
						{
							// Each value is written as "id 1 value ", and an empty one as "id 0 ",
							// e.g. "5 1 abc 7 0 ".
							oBuilder.Append(iFid + " 1 " + sVal + " ");
						}
						else
						{
							oBuilder.Append(iFid + " 0 ");
						}
					}
				}
				oBuilder.Append("\n\n");
				return oBuilder.ToString();
			}
			catch
			{
				// Any failure while reading fields yields an empty string.
				return string.Empty;
			}
		}

		public static void DumpToConsole(this OMNM oMnm)
		{
			try
			{
				System.Console.Write(oMnm.Dump());
			}
			catch
			{ }
		}

		#endregion
	}
}
