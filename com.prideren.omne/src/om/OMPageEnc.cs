using System;

namespace com.prideren.omne.om
{

	/// <summary>
	///  This class is the main for applicative message processing extensions
	///  to OMNEVerse .  
	/// </summary>
	public class OMPageEnc : OMEnc
    {

        // stores a reference to an OMNEVerse instance
        // the reference is a byproduct of the constructor
        protected internal OMNEVerse PRO_oController;


        /// <summary>
        /// Constructor
        /// 
        /// </summary>
        public OMPageEnc(OMNEVerse oController, string sName)
            : base(sName, 2)
        {

            // Keeps the controller so every page run receives it as the invoking instance.
            PRO_oController = oController;
        }

        /// <summary>
        /// This is the main driver of business process of an OMPage encoder
        /// The method allows the common processing on a message.
        /// this method serves to verify and validate the message and format.
        /// If the lexref field is present in the request the help text
        /// of the requested page is returned, otherwise the OMPage
        /// is looked up and its OMcallPage method is called.
        /// </summary>
        /// <param name="sDeviceName"> the device through which this request arrived </param>
        /// <param name="sPage"> the lexref of the OMPage to run </param>
        /// <param name="oReadNM"> the incoming request </param>
        /// <param name="oWriteMsg"> the outgoing response </param>
        /// <param name="sLang"> the requested language </param>
        public virtual void OMrunPage(string sDeviceName, string sPage,
                                      OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            OMPage myPage = null;
            OMLexRefEntry oInfo = null;
            OMNM oAckNm = null;
            long start = DateTime.Now.Ticks;

            // if the nm and msg does not exist exception
            if ((oReadNM == null) || (sPage == null))
            {
                // Checks only the request and the page name; oWriteMsg and sLang are used below
                // without a null check.
                throw OMErrors.OMcreate(11, this, "OMrunPage");
            }

            // if the lexref field exists display
            // the help message
            if (oReadNM.OMgetFieldCount(OMFieldIds.MNM_HELP) > 0)
            {
                // When field 20000 is present the request asks for help: the page is described,
                // not run, and no success or failure is counted.
                oInfo = OMgetPageRef(sPage);
                oAckNm = new OMNM();
                // Help text is written only for "english"; any other language gets an empty
                // response.
                if (sLang.CompareTo("english") == 0)
                {
                    oAckNm.OMaddData(OMFieldIds.MNM_TEXT, oInfo.OMgetHelp());
                    oWriteMsg.OMappendMsg(oAckNm.OMwriteMsg());
                }
            }
            else // page must be invoked
            {
                // see if the page exists
                try
                {
                    myPage = (OMPage) OMgetObject(sPage);
                }
                catch (OMException e)
                {
                    // The time is counted in ticks divided by 10, the same unit OMcallPage uses.
                    double ms1 = ((double) (DateTime.Now.Ticks - start)) / (Convert.ToDouble(10));
                    // Unknown pages are all counted under one shared "no_known_object" key, not
                    // under the requested name.
                    OMincFailure("no_known_object", ms1);
                    throw OMErrors.OMcreate(14, this, "OMRunPage");
                }

                // execute the page
                myPage.OMcallPage(PRO_oController, this, sPage, sDeviceName,
                                  oReadNM, oWriteMsg, sLang);
            }
        }


        /// <summary>
        /// This is the main driver of business process of an OMPage encoder
        /// The method allows the common processing on a message.
        /// The OMPage is looked up and its OMcallPage method is called.
        /// If the page is not known the failure is counted and
        /// the method returns without an error.
        /// </summary>
        /// <param name="sDeviceName"> the device through which this request arrived </param>
        /// <param name="sPage"> the lexref of the OMPage to run </param>
        /// <param name="oReadNM"> the incoming request </param>
        /// <param name="oWriteMsg"> the outgoing response </param>
        /// <param name="sLang"> the requested language </param>
        public virtual void OMrunHelpLessPage(string sDeviceName, string sPage,
                                              OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            OMPage myPage = null;
            long start = DateTime.Now.Ticks;

            // if the nm and msg does not exist exception
            if ((oReadNM == null) || (sPage == null))
            {
                throw OMErrors.OMcreate(11, this, "OMrunPage");
            }

            // page must be invoked
            // see if the page exists
            try
            {
                // Unlike OMrunPage, help requests are not checked here; the page always runs.
                myPage = (OMPage) OMgetObject(sPage);
            }
            catch (OMException e)
            {
                double ms1 = ((double) (DateTime.Now.Ticks - start)) / (Convert.ToDouble(10));
                // An unknown page is counted and then ignored, so the caller gets an empty
                // response and no error.
                OMincFailure("no_known_object", ms1);
                // the lack of LANG feature is okay
                return;
            }

            // execute the page
            myPage.OMcallPage(PRO_oController, this, sPage, sDeviceName,
                              oReadNM, oWriteMsg, sLang);
        }

        /// <summary>
        /// This method is used by OMNEVerse to locate a page by its lex ref name.
        /// (Note: the lex ref is the alias name which typically was used in
        /// the configuration file.)
        /// </summary>
        /// <param name="sLexRef"> lex ref string name </param>
        /// <returns> OMLexRefEntry
        /// </returns>
        public virtual OMLexRefEntry OMgetPageRef(string sLexRef)
        {
            OMPage myPage = null;

            // An unknown lex ref throws from here, and a non-OMPage entry fails the cast.
            myPage = (OMPage) OMgetObject(sLexRef);

            OMLexRefEntry oActualInfo = new OMLexRefEntry(sLexRef, myPage.GetType().FullName,
                                                          myPage.OMgetHelp(), 0, false);

            return oActualInfo;
        }

    }
}
