using System;
using System.Text;
using System.Globalization;
using com.prideren.omne;

namespace com.prideren.omne.om
{

	/// <summary>
	///  This class is the base for all applicative message processing that
	///  must occur on a NetMessage encountered by the Encoder.
	///  Generally this class is used to invoke services written against
	///  a database or through some perhaps slow mechanism
	/// </summary>
	public abstract class OMPage : OMPrimal
    {

        // help string for this page
        protected internal string PRO_sHelpFmt;

        // Category for this page
        protected internal string PRO_sCategory;

        // initial capacity of the text buffers pages build their replies in
        protected internal const int PRO_sPageBuffSize = 4096;

        // constructor
        public OMPage()
        {
            // Every page starts with this help text until OMsetHelp replaces it.
            PRO_sHelpFmt = "No help specified.\n";
            PRO_sCategory = "OmneVerse.NET";
        }


        /// <summary>
        /// The method performs the processing intended by this OMPage subclasses.
        /// The method accepts the format and message and
        /// builds the response in the probided OMMessage.
        /// </summary>
        /// <param name="oVerse"> the invoking OMNEVerse instance</param>
        /// <param name="sDeviceName"> the device through which this request arrived</param>
        /// <param name="oReadNM"> the received NM instance </param>
        /// <param name="oWriteMsg"> the output message </param>
        /// <param name="sLang"> the requested language</param>
        public abstract void OMrunPage(OMNEVerse oVerse, string sDeviceName,
                                       OMNM oReadNM, OMMessage oWriteMsg, string sLang);

        /// <summary>
        /// encloses all applicative processing.
        /// Collects the metrics of the instance and
        /// handles the logging of requests to this page
        /// </summary>
        /// <param name="oVerse"> the invoking OMNEVerse instance</param>
        /// <param name="oEnc"> the invoking page encoder</param>
        /// <param name="sRequest"> the lexref of this page</param>
        /// <param name="sDeviceName"> the device through which this request arrived</param>
        /// <param name="oReadNM"> the received NM instance </param>
        /// <param name="oWriteMsg"> the output message </param>
        /// <param name="sLang"> the requested language</param>
        public virtual void OMcallPage(OMNEVerse oVerse, OMPageEnc oEnc, string sRequest,
                                       string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg,
                                       string sLang)
        {
            // Any exception from the page clears this flag so the finally block records a failure.
            bool bSuccess = true;
            // DateTime ticks are 100 ns each; dividing the elapsed ticks by 10 gives microseconds,
            // so a call of 2,000,000 ticks records 200,000, although the variable is named ms.
            long startTime = DateTime.Now.Ticks;
            double ms = 0;

            // if the log properties are set the log
            if (oVerse.PRO_bLogPage)
            {
                // Logging happens before the page runs, so a request is logged even if the page
                // then fails.
                logPage(oVerse, sRequest, sDeviceName, oReadNM);
            }
            try
            {
                OMrunPage(oVerse, sDeviceName, oReadNM, oWriteMsg, sLang);
            }
            catch (OMException e)
            {
                bSuccess = false; // page failed
                // OMException passes through unchanged; any other exception is replaced by code
                // 1009, and its original detail is not kept.
                throw e;

            }
            catch (Exception e)
            {
                bSuccess = false; // page failed
                throw OMErrors.OMcreate(1009, this, "OMcallPage ");
            }
            finally
            {
                ms = (((double)(DateTime.Now.Ticks - startTime)) / (Convert.ToDouble(10)));
                // record success/failure

                if (bSuccess)
                {
                    // Timing is recorded in the finally block, so both success and failure are
                    // counted with their duration.
                    oEnc.OMincSuccess(sRequest, ms);
                }
                else
                {
                    oEnc.OMincFailure(sRequest, ms);
                }
            }
        }



        /// <summary>
        /// sets the help text of this page.
        /// </summary>
        public virtual void OMsetHelp(string sHelp)
        {
            if (sHelp == null)
            {
                // Null help is refused so OMgetHelp never returns null.
                throw OMErrors.OMcreate(11, this, "OMsetHelp");
            }

            PRO_sHelpFmt = sHelp;
        }


        /// <summary>
        /// returns help
        /// </summary>
        public virtual string OMgetHelp()
        {

            return PRO_sHelpFmt;
        }


        /// <summary>
        /// returns category.
        /// </summary>
        public virtual string OMgetCategory()
        {

            return PRO_sCategory;
        }


        // this method is reused by all page calls this way it is easy
        // to ensure that all pages have logging implemented the same
        // way
        protected virtual void logPage(OMNEVerse oVerse, string sRequest,
                                       string sDeviceName, OMNM oReadNM)
        {
        }

        /// <summary>
        /// Performs the lookup of the specified field in
        /// the request field structure. If the request URL has this
        /// parameter or the caller puts the field explicitly the value
        /// is returned. Otherwise an OMException is thrown.
        /// </summary>
        public static string getParam(OMNM oReadNM, int iFieldId)
        {
            // Reads the first value, at index 0.
            return (getParam(oReadNM, iFieldId, 0));
        }

        /// <summary>
        /// Performs the lookup for specific field as specified
        /// in the request field structure. If the request URL has this
        /// parameter or the caller puts the field explicitly the value
        /// is returned. Otherwise an OMException is thrown. This method
        /// also converts the String parameter read to an int value. If the
        /// String cannot be conveted to an int then an
        /// OMException is thrown.
        ///
        /// </summary>
        public static int getParamInt(OMNM oNm, int iFld)
        {
            return (getParamInt(oNm, iFld, 0));
        }

        /// <summary>
        /// Same as getParamInt(oNm, iFld), except that this  method
        /// allows explicit index on the retrieved value
        /// </summary>
        public static int getParamInt(OMNM oNm, int iFld, int iIndex)
        {
            string sVal;
            int iVal = 0;

            sVal = getParam(oNm, iFld, iIndex);

            try
            {
                // Only FormatException is converted; an OverflowException from an out-of-range
                // number passes to the caller unchanged.
                iVal = Convert.ToInt32(sVal);
            }
            catch (FormatException e)
            {
                throw OMErrors.OMcreate(6, "getParamInt", "getParamInt");
            }

            return (iVal);
        }

        /// <summary>
        /// Converts a String to an int value. If the conversion fails
        /// then the method throws OMException.
        /// </summary>
        public static int getInt(string sVal)
        {
            try
            {
                // A null string becomes 0 here instead of failing, because Convert.ToInt32 returns
                // 0 for null.
                return (Convert.ToInt32(sVal));
            }
            catch (FormatException e)
            {
                throw OMErrors.OMcreate(6, "OMPage", "getInt");
            }
        }


        /// <summary>
        /// Converts a String to a long value. If the conversion fails
        /// then the method throws OMException.
        /// </summary>
        public static long getLong(string sVal)
        {
            try
            {
                // A null string becomes 0 here; out-of-range values throw OverflowException, which
                // is not caught.
                return (Convert.ToInt64(sVal));
            }
            catch (FormatException e)
            {
                throw OMErrors.OMcreate(6, "OMPage", "getLong");
            }
        }

        /// <summary>
        /// Converts a String to a double value. If the conversion fails
        /// then the method throws OMException.
        /// </summary>
        public static double getDouble(string sVal)
        {
            try
            {
                // Parsing uses the current culture, so the decimal separator follows the thread's
                // culture.
                return (Convert.ToDouble(sVal));
            }
            catch (FormatException e)
            {
                throw OMErrors.OMcreate(6, "OMPage", "getDouble");
            }
        }


        /// <summary>
        /// Performs the look up of a specific field and converts
        /// it to a long value. If not present or cannot be converted,
        /// OMException is thrown.
        /// </summary>
        public static long getParamLong(OMNM oNm, int iFld)
        {
            return (getParamLong(oNm, iFld, 0));
        }

        /// <summary>
        /// Same as getParamLong(oNm, iFld), except that this  method
        /// allows explicit index on the retrieved value
        /// </summary>
        public static long getParamLong(OMNM oNm, int iFld, int iIndex)
        {
            string sVal;
            long lVal = 0;

            sVal = getParam(oNm, iFld, iIndex);

            try
            {
                // An empty value never reaches here, because getParam rejects it first.
                lVal = Convert.ToInt64(sVal);
            }
            catch (FormatException e)
            {
                throw OMErrors.OMcreate(6, "getParamLong", "getParamLong");
            }

            return (lVal);
        }


        /// <summary>
        /// Performs the look up of a specific field from the request
        /// field structure. If the request URL has this
        /// parameter or the caller puts the field explicitly the value
        /// is returned. Convert this to a double and returns it.
        /// If not present or cannot be converted to a double,
        /// OMException is thrown.
        ///
        /// </summary>
        public static double getParamDouble(OMNM oNm, int iFld)
        {
            return (getParamDouble(oNm, iFld, 0));
        }

        /// <summary>
        /// Same as getParamDouble(oNm, iFld), except that this  method
        /// allows explicit index on the retrieved value
        /// </summary>
        public static double getParamDouble(OMNM oNm, int iFld, int iIndex)
        {
            string sVal;
            double iVal = 0;

            sVal = getParam(oNm, iFld, iIndex);

            try
            {
                // Only FormatException is converted; OverflowException passes to the caller
                // unchanged.
                iVal = Convert.ToDouble(sVal);
            }
            catch (FormatException e)
            {
                throw OMErrors.OMcreate(6, "getParamDouble", "getParamDouble");
            }

            return (iVal);
        }


        /// <summary>
        /// Same as getParam(), but doesn't throw an exception if
        /// the parameter isn't present.
        /// </summary>
        public static string getOptParam(OMNM oReadNM, int iFieldId)
        {
            return (getOptParam(oReadNM, iFieldId, 0));
        }

        /// <summary>
        /// Same as getParam(), but the value can be ""
        /// </summary>
        public static string getOptEmptyParam(OMNM oReadNM, int iFieldId)
        {
            return (getOptEmptyParam(oReadNM, iFieldId, 0));
        }

        /// <summary>
        /// Same as getParam(), but the value can be ""
        /// This method takes into account the array index as well
        /// </summary>
        public static string getOptEmptyParam(OMNM oReadNM, int iFieldId, int iIndex)
        {
            string sParam = null;

            // Unlike getParam, an empty value is returned as is; only a missing index throws.
            if (oReadNM.OMgetFieldCount(iFieldId) > iIndex)
            {
                sParam = oReadNM.OMgetDataString(iFieldId, iIndex);
            }
            else
            {
                throw OMErrors.OMcreate(7, "getOptEmptyParam", "getOptEmptyParam");
            }

            return (sParam);
        }

        /// <summary>
        /// Same as getParam(), but doesn't throw an exception if
        /// the parameter isn't present
        /// </summary>
        public static string getOptAbsentParam(OMNM oReadNM, int iFieldId)
        {
            return (getOptAbsentParam(oReadNM, iFieldId, 0));
        }

        /// <summary>
        /// Same as getParam(), but doesn't throw an exception if
        /// the parameter isn't present.
        /// This method takes into account the array index as well
        /// </summary>
        public static string getOptAbsentParam(OMNM oReadNM, int iFieldId, int iIndex)
        {
            string sParam = null;

            // A missing field returns null instead of throwing, and an empty value is returned as
            // is.
            if (oReadNM.OMgetFieldCount(iFieldId) > iIndex)
            {
                sParam = oReadNM.OMgetDataString(iFieldId, iIndex);
            }

            return (sParam);
        }

        /// <summary>
        /// Same as getParam(), except that this  method
        /// takes into account the array index as well
        /// If the parameter doesn't exists or exists without
        /// a value raise the exception
        /// </summary>
        public static string getParam(OMNM oReadNM, int iFieldId, int iIndex)
        {
            string sParam = null;

            // An index at or beyond the field count is treated as missing.
            if (oReadNM.OMgetFieldCount(iFieldId) > iIndex)
            {
                sParam = oReadNM.OMgetDataString(iFieldId, iIndex);
            }
            else
            {
                throw OMErrors.OMcreate(7, "getParam", "getParam");
            }

            // A present but empty value is rejected the same way as a missing one, with code 7.
            if (sParam.Length == 0)
            {
                throw OMErrors.OMcreate(7, "getParam", "getParam");
            }

            return (sParam);
        }

        /// <summary>
        /// Same as getParam(), but doesn't throw an exception if
        /// the parameter isn't present.
        /// This method takes into account the array index as well
        /// </summary>
        public static string getOptParam(OMNM oReadNM, int iFieldId, int iIndex)
        {
            // A missing field gives "", but a present empty value throws, so "" always means the
            // field was absent.
            string sParam = "";

            if (oReadNM.OMgetFieldCount(iFieldId) > iIndex)
            {
                sParam = oReadNM.OMgetDataString(iFieldId, iIndex);

                if (sParam.Length == 0)
                {
                    throw OMErrors.OMcreate(7, "getOptParam", "getOptParam");
                }
            }

            return (sParam);
        }



        /// <summary>
        ///  This method creates a consistently formatted header and returns
        ///  it as a String.
        ///  The ordering of output is as follows.
        ///
        ///  1.The administrator and the administrator email are in the
        ///  1st line between hyphens.
        ///  2.The remaining space is filled with hyphens.
        ///  3.The next line is empty followed by the first message and an empty line.
        ///  The message is "Powered by OMNE(tm)"
        ///  4.The time of day and the date are in the next line.
        ///  5.The argument request string is centered if short, otherwise it is
        ///  placed after the width of the time string.
        ///  6.The last line of the header is a line of hyphens.
        ///
        ///  Note: This convention used by OMNE is purely for beauty purposes.
        ///  The method calls the Calendar methods only to acquire the date and time of day.
        ///  It uses the MML_DOMAIN_NAME in the administrator email.
        ///
        /// This method is designed to work only for
        /// the ASCII character set.
        ///
        /// </summary>
        public static string addTextHeader(string sRequest, string sAdmin)
        {
            OMNM oNm = new OMNM();
            StringBuilder oBuf = new StringBuilder();

            // Fields are read from a Gregorian calendar on local time; hours are 0-23,
            // zero-padded, giving for example "09:05:03".
            Calendar calendar = new GregorianCalendar();
            DateTime date = DateTime.Now;

            StringBuilder oTime = new StringBuilder();

            if (calendar.GetHour(date) < 10)
            {
                oTime.Append("0");
            }
            oTime.Append(calendar.GetHour(date));
            oTime.Append(":");

            if (calendar.GetMinute(date) < 10)
            {
                oTime.Append("0");
            }
            oTime.Append(calendar.GetMinute(date));
            oTime.Append(":");
            if (calendar.GetSecond(date) < 10)
            {
                oTime.Append("0");
            }
            oTime.Append(calendar.GetSecond(date));

            string sTime = oTime.ToString();

            oTime = new StringBuilder();
            // The date comes out as year-month-day with a zero-padded month and day.
            oTime.Append(calendar.GetYear(date)); oTime.Append("-");
            if (calendar.GetMonth(date) < 10)
            {
                oTime.Append("0");
            }
            oTime.Append(calendar.GetMonth(date));
            oTime.Append("-");
            if (calendar.GetDayOfMonth(date) < 10)
            {
                oTime.Append("0");
            }
            oTime.Append(calendar.GetDayOfMonth(date));



            string sDate = oTime.ToString();

            string sLocalAdmin = sAdmin;

            oTime = new StringBuilder();
            oTime.Append("("); oTime.Append(sLocalAdmin); oTime.Append("@");
            // A missing MML_DOMAIN_NAME appends nothing, so the address ends right after the "@".
            oTime.Append(OMMisc.OMgetEnv("MML_DOMAIN_NAME")); oTime.Append(")");
            string sAdminEmail = oTime.ToString();

            string sMsg1 = new String("Powered by OMNE(tm)".ToCharArray());
            int iLargest = 0;
            int iWidth = 0;

            // Width of the top line: a space, three hyphens, a space, the admin, a space, the
            // email, a space, three hyphens and a space.
            iWidth = 1 + 3 + 1 + sLocalAdmin.Length + 1 + sAdminEmail.Length + 1 + 3 + 1;
            if (iLargest < iWidth)
            {
                iLargest = iWidth;
            }

            iWidth = sMsg1.Length + 1;
            if (iLargest < iWidth)
            {
                iLargest = iWidth;
            }

            // Width of the time and date line with the request between them; the largest of the
            // three widths becomes the banner width.
            iWidth = 1 + sTime.Length + 1 + sRequest.Length + 1 + sDate.Length + 1;
            if (iLargest < iWidth)
            {
                iLargest = iWidth;
            }

            iWidth = iLargest;

            oBuf = new StringBuilder();

            oBuf.Append(" ");
            for (int i = 0; i < 3; i++)
            {
                oBuf.Append("-");
            }

            oBuf.Append(" ");
            oBuf.Append(sLocalAdmin); oBuf.Append(" ");
            oBuf.Append(sAdminEmail); oBuf.Append(" ");
            // Fills the top line with hyphens so it matches the banner width.
            for (int i = 0; i < (iWidth - 1 - sLocalAdmin.Length - 1 - sAdminEmail.Length - 3 - 1); i++)
            {
                oBuf.Append("-");
            }


            oBuf.Append(" ");
            oBuf.Append("\n");
            oBuf.Append("|");
            for (int i = 0; i < iWidth; i++)
            {
                oBuf.Append(" ");
            }
            oBuf.Append("|");
            oBuf.Append("\n");
            oBuf.Append("|");
            for (int i = 0; i < (iWidth - sMsg1.Length - 1); i++)
            {
                oBuf.Append(" ");
            }
            oBuf.Append(sMsg1);
            oBuf.Append(" ");
            oBuf.Append("|");
            oBuf.Append("\n");
            oBuf.Append("|");
            for (int i = 0; i < iWidth; i++)
            {
                oBuf.Append(" ");
            }
            oBuf.Append("|");
            oBuf.Append("\n");
            oBuf.Append("|");
            oBuf.Append(" ");
            oBuf.Append(sTime);
            for (int i = 0; i < (iWidth - sTime.Length - 1 - sDate.Length - 1); i++)
            {
                oBuf.Append(" ");
            }
            oBuf.Append(sDate);
            oBuf.Append(" ");
            oBuf.Append("|");
            oBuf.Append("\n");
            oBuf.Append("|");
            // The request is centred, but never starts before the end of the time column; for
            // width 40 and a request of 10 characters, it starts after 14 spaces.
            int iMj = ((iWidth - sRequest.Length) / 2) - 1;
            if (iMj < (1 + sTime.Length))
            {
                iMj = 1 + sTime.Length;
            }
            for (int i = 0; i < iMj; i++)
            {
                oBuf.Append(" ");
            }
            oBuf.Append(sRequest);

            // Pads the request line so its closing bar lines up with the other lines.
            for (int i = 0; i < (iWidth - iMj - sRequest.Length - 1); i++)
            {
                oBuf.Append(" ");
            }
            oBuf.Append(" ");
            oBuf.Append("|");
            oBuf.Append("\n");
            oBuf.Append(" ");
            for (int i = 0; i < iWidth; i++)
            {
                oBuf.Append("-");
            }
            oBuf.Append("\n");
            oBuf.Append("\n");
            return (oBuf.ToString());
        }


        /// <summary>
        /// this appends a string for resulting body of a NM without
        /// a trailing line.
        /// </summary>
        protected static void addText(OMNM oNm, string sText)
        {
            // Text is added to field 20008, the same field OMPageEnc uses for help text.
            oNm.OMaddData(OMFieldIds.MNM_TEXT, sText);
        }

        /// <summary>
        /// this appends a new line for resulting body of a NM
        /// </summary>
        protected static void addLine(OMNM oNm)
        {
            oNm.OMaddData(OMFieldIds.MNM_TEXT, "\n");
        }

        protected static void appendMsg(OMMessage oMsg, OMNM oNm)
        {
            // Serializes the NM and appends it; fields already in oNm are written again on each
            // call.
            oMsg.OMappendMsg(oNm.OMwriteMsg());
        }

        protected static void appendBuf(OMMessage oMsg, OMByteBuffer oBuf)
        {
            oMsg.OMappendBuf(oBuf);
        }


        /// <summary>
        /// adds a line of text in the message
        /// </summary>
        protected static void appendText(OMMessage oMsg, OMNM oNm, string sText)
        {
            OMPage.addText(oNm, sText);
            OMPage.appendMsg(oMsg, oNm);

        }

        /// <summary>
        /// utility to check for null or empty values
        /// </summary>
        public static bool empty(string sStr)
        {
            // Null and "" are treated the same.
            if ((sStr == null) || (sStr.Length == 0))
            {
                return (true);
            }

            return (false);
        }
    }
}
