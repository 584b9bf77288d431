/*
 * Looks up instruments on the server by ticker, with or without an exchange, and reports each
 * outcome to OnSymbolSearch listeners as a token or as null. The Find methods queue a request
 * through AppMain.PUB_oOmneConn and attach a Context that records the request kind, the letter
 * case of the searched text and the caller's own context. The connection later hands that Context
 * back to notify. notify sends a rejected reply to a single upper-case retry (CycleExchange or
 * CycleSymbol) when cycling was asked for, and sends a normal reply to HandleExchangeResponse or
 * HandleSymbolResponse. An exchange search fans out into one image request per entitled exchange,
 * and each of those returns through notify as a symbol search.
 */
using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
namespace com.welteno.gallero
{
    /// <summary>
    /// Acts as the request callback (notify) for every request it queues and holds a
    /// TickTableFinder that is given this instance.
    /// </summary>
    public class SymbolFinder : RqCb,ITickNotify
    {
        #region Objects

		/// <summary>
		/// Per-request state that travels with a queued request and comes back in notify; a retry
		/// builds a fresh Context instead of changing the one it received.
		/// </summary>
		public class Context
		{
			/// <summary>
			/// Letter case of the text that was first searched: the symbol alone, or the symbol
			/// joined with the exchange.
			/// </summary>
			public StringCase PUB_oCase;
			/// <summary>
			/// Case most recently sent to the server. Comparing it with PUB_oCase lets the Cycle
			/// methods decide whether an upper-case retry is still left.
			/// </summary>
			public StringCase PUB_oTried;
			/// <summary>
			/// Exchange sent with a symbol search; it is null when PUB_bNoExchange is set.
			/// </summary>
			public String PUB_sExchange;
			public string PUB_sSymbol;
			/// <summary>
			/// Either SEARCH_EXCHANGE or SEARCH_SYMBOL; notify uses it to pick the handler.
			/// </summary>
			public string PUB_sRequest;
			/// <summary>
			/// Caller's context, which is passed back to listeners unless raw data was asked for.
			/// </summary>
			public object PUB_oContext;
			/// <summary>
			/// Left at its default false on every retry Context, so a second rejection goes
			/// straight to HandleFailedResponse and there is at most one retry.
			/// </summary>
			public bool PUB_bCycle;
            /// <summary>
            /// Set only by the exchange-less FindSymbol. It makes retries omit the exchange
            /// parameter and makes HandleSymbolResponse store the contract without an exchange.
            /// </summary>
            public bool PUB_bNoExchange = false;
            /// <summary>
            /// When set, a found token is reported with the server message as the context, and a
            /// failure is reported with the message as well.
            /// </summary>
            public bool PUB_bGiveRawData = false;
            /// <summary>
            /// When set, no OnSymbolSearch notification is raised for this search or its retries,
            /// although the store updates still happen.
            /// </summary>
            public bool PUB_bDoNotRespond = false;
		}

        #endregion

        #region Delegates

		/// <summary>
		/// Delegate types used with Invoke to re-run a handler, with the same arguments, on the
		/// connection's thread.
		/// </summary>
		public delegate void OmnmContextWrap(OMNM oMnm, Context oContext);
		public delegate void ContextWrap(Context oContext);
        public delegate void ContextWrapS(OMNM oMnm, Context oContext, string sRq);

        #endregion

        #region Events

		/// <summary>
		/// Listeners receive the instrument token, or null on failure, together with the caller's
		/// context or the raw server message.
		/// </summary>
		public delegate void SymbolSearchHandler(string sToken, object oContext);

		public event SymbolSearchHandler OnSymbolSearch;

        #endregion

        #region Constuctors

        /// <summary>
        /// bSpecialValidate is stored and passed to every EntitlementInfo.ValidateExchange call
        /// that this finder makes.
        /// </summary>
        public SymbolFinder(bool bSpecialValidate = true)
        {
            PRI_oTickTableFinder = new TickTableFinder(this);
			PRI_bSpecialValidate = bSpecialValidate;
        }

        #endregion
        
        #region Variables
		/// <summary>
		/// Request-kind tags stored in Context.PUB_sRequest; they are never sent to the server.
		/// </summary>
		private const string SEARCH_EXCHANGE = "search_exchange";
		private const string SEARCH_SYMBOL = "search_symbol";
        /// <summary>
        /// Request name used for a ticker-only lookup, both for exchange searches and for
        /// exchange-less symbol searches.
        /// </summary>
        private const string MRV_REFDATA = "mrv_refdata";

        private TickTableFinder PRI_oTickTableFinder;
        private bool PRI_bSpecialValidate;
        #endregion
        #region FRONT-END METHODS



        /// <summary>
        /// FindExchanges sends a ticker in order to find the exchanges that list contracts
        /// with that ticker. If the request is rejected and cycling is enabled, the ticker
        /// is sent once more in upper case.
        /// </summary>
        /// <param name="sSymbol">Symbol for which the exchanges has to be found</param>
        /// <param name="bCycle">WHether to cycle through the cases</param>
        /// <param name="oRealContext">The context to be sent back on response</param>
        /// <param name="bDoNotRespond">Whether to suppress the search notification</param>
        public bool FindExchanges( string sSymbol, object oRealContext,bool bCycle, bool bDoNotRespond = false)
        {
            try {
				// An empty symbol returns false and nothing is queued.
				if (MainFrame.IsEmpty (sSymbol)) {
					return false;
				}

				OmneRequestInfo oOmneRequestInfo = new OmneRequestInfo ();
				oOmneRequestInfo.PUB_sRequestName = SymbolFinder.MRV_REFDATA;

				OmneRequestParams oOmneRequestParams = new OmneRequestParams ();
				// Key 10100 carries the ticker here and in every other request this class builds.
				oOmneRequestParams.PUB_iMnmIdKey = 10100;
				oOmneRequestParams.PUB_sValue = sSymbol;
				oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

				SymbolFinder.Context oContext = new SymbolFinder.Context();
				// The case is taken from the symbol only. PUB_oTried starts equal to it, which
				// tells CycleExchange that no retry has happened yet.
				oContext.PUB_oCase = SymbolFinder.GetCase (sSymbol);
				oContext.PUB_oTried = oContext.PUB_oCase;
				oContext.PUB_sSymbol = sSymbol;
				oContext.PUB_oContext = oRealContext;
				oContext.PUB_sRequest = SEARCH_EXCHANGE;
				oContext.PUB_bCycle = bCycle;
                oContext.PUB_bDoNotRespond = bDoNotRespond;

				// The request is only queued here, so a true result means "sent", not "found". The
				// answer arrives later through notify.
				AppMain.PUB_oOmneConn.putBRDRequest (oOmneRequestInfo, this, oContext);

				return true;

			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);

				return false;
			}
        }

        /// <summary>
        /// The exchange-specific overload without raw data. A call with exactly five arguments
        /// binds here and not to the six-parameter overload, because C# prefers the candidate that
        /// needs no default value filled in.
        /// </summary>
        public bool FindSymbol( string sSymbol,string sExchange, object oRealContext,bool bCycle, bool bDoNotRespond)
        {
            try {
				if (MainFrame.IsEmpty (sSymbol)) {
					return false;
				}

				OmneRequestInfo oOmneRequestInfo;
				OmneRequestParams oOmneRequestParams;
				SymbolFinder.Context oContext;
                string sReq = String.Empty;
                // ValidateExchange may rewrite sExchange through ref and supplies the request name
                // in sReq. A false result ends the search before any request is queued or any
                // listener is notified.
                if (EntitlementInfo.ValidateExchange(ref sExchange, true,PRI_bSpecialValidate, ClientRequests.CLNT_IMAGE_RQ, MRV_REFDATA, out sReq) == false)
                {
					return false;
				}

				oOmneRequestInfo = new OmneRequestInfo ();
				oOmneRequestInfo.PUB_sRequestName = sReq;

				oOmneRequestParams = new OmneRequestParams ();
				oOmneRequestParams.PUB_iMnmIdKey = 10100;
				oOmneRequestParams.PUB_sValue = sSymbol;
				oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

				oOmneRequestParams = new OmneRequestParams ();
				// Key 10101 carries the exchange, which is the value returned by ValidateExchange
				// rather than necessarily the one passed in.
				oOmneRequestParams.PUB_iMnmIdKey = 10101;
				oOmneRequestParams.PUB_sValue = sExchange;
				oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

				oContext = new SymbolFinder.Context();
				// The case covers the symbol and exchange together. For example, "ibm" + "NYSE"
				// has both upper and lower letters, so it is Camel, and a rejection retries with
				// "IBM" and "NYSE".
				oContext.PUB_oCase = SymbolFinder.GetCase (sSymbol + sExchange);
				oContext.PUB_oTried = oContext.PUB_oCase;
				oContext.PUB_sSymbol = sSymbol;
				oContext.PUB_sExchange = sExchange;
				oContext.PUB_oContext = oRealContext;
				oContext.PUB_sRequest = SEARCH_SYMBOL;
				oContext.PUB_bCycle = bCycle;
                oContext.PUB_bDoNotRespond = bDoNotRespond;

				AppMain.PUB_oOmneConn.putBRDRequest (oOmneRequestInfo, this, oContext);

				return true;
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);

				return false;
			}
        }

        /// <summary>
        /// Searches by ticker alone. It uses MRV_REFDATA directly, without an entitlement check,
        /// and sets PUB_bNoExchange so the reply is stored without an exchange.
        /// </summary>
        public bool FindSymbol(string sSymbol, object oRealContext, bool bCycle, bool bDoNotRespond)
        {
            try {
				if (MainFrame.IsEmpty (sSymbol)) {
					return false;
				}

				OmneRequestInfo oOmneRequestInfo = new OmneRequestInfo ();
				oOmneRequestInfo.PUB_sRequestName = MRV_REFDATA;

				OmneRequestParams oOmneRequestParams = new OmneRequestParams ();
				oOmneRequestParams.PUB_iMnmIdKey = 10100;
				oOmneRequestParams.PUB_sValue = sSymbol;
				oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

				SymbolFinder.Context oContext = new SymbolFinder.Context();
				oContext.PUB_oCase = SymbolFinder.GetCase (sSymbol);
				oContext.PUB_oTried = oContext.PUB_oCase;
				oContext.PUB_sSymbol = sSymbol;
				oContext.PUB_sExchange = null;
				oContext.PUB_oContext = oRealContext;
				oContext.PUB_sRequest = SEARCH_SYMBOL;
                oContext.PUB_bNoExchange = true;
				oContext.PUB_bCycle = bCycle;
                oContext.PUB_bDoNotRespond = bDoNotRespond;

				AppMain.PUB_oOmneConn.putBRDRequest (oOmneRequestInfo, this, oContext);

				return true;
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);

				return false;
			}
        }

        /// <summary>
        /// FindSymbol requests the reference data of a ticker on an exchange in order to
        /// determine the token of the instrument. The token is passed to the OnSymbolSearch
        /// listeners; if the ticker is not found, null is passed instead.
        /// </summary>
        /// <param name="sSymbol">The ticker name</param>
        /// <param name="sExchange">The Exchange name</param>
        /// <param name="oRealContext">The Client context to within which the search is taking place</param>
        /// <param name="bCycle">Whether to cycle through the symbols</param>
        /// <param name="bGiveRawData">Whether to pass the server message instead of the client context</param>
        /// <param name="bDoNotRespond">Whether to suppress the search notification</param>
        public bool FindSymbol( string sSymbol, string sExchange, object oRealContext, bool bCycle,
            bool bGiveRawData, bool bDoNotRespond = false)
        {
            try {
				if (MainFrame.IsEmpty (sSymbol)) {
					return false;
				}
				
				OmneRequestInfo oOmneRequestInfo;
				OmneRequestParams oOmneRequestParams;
				SymbolFinder.Context oContext;
                string sReq = String.Empty;
                if (EntitlementInfo.ValidateExchange(ref sExchange, true, PRI_bSpecialValidate, ClientRequests.CLNT_IMAGE_RQ, MRV_REFDATA, out sReq) == false)
                {
					return false;
				}

				oOmneRequestInfo = new OmneRequestInfo ();
				oOmneRequestInfo.PUB_sRequestName = sReq;

				oOmneRequestParams = new OmneRequestParams ();
				oOmneRequestParams.PUB_iMnmIdKey = 10100;
				oOmneRequestParams.PUB_sValue = sSymbol;
				oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

				oOmneRequestParams = new OmneRequestParams ();
				oOmneRequestParams.PUB_iMnmIdKey = 10101;
				oOmneRequestParams.PUB_sValue = sExchange;
				oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

				oContext = new SymbolFinder.Context();
				oContext.PUB_oCase = SymbolFinder.GetCase (sSymbol + sExchange);
				oContext.PUB_oTried = oContext.PUB_oCase;
				oContext.PUB_sSymbol = sSymbol;
				oContext.PUB_sExchange = sExchange;
				oContext.PUB_oContext = oRealContext;
				oContext.PUB_sRequest = SEARCH_SYMBOL;
				oContext.PUB_bCycle = bCycle;
				oContext.PUB_bGiveRawData = bGiveRawData;
                oContext.PUB_bDoNotRespond = bDoNotRespond;

				AppMain.PUB_oOmneConn.putBRDRequest (oOmneRequestInfo, this, oContext);
			  
				return true;
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);

				return false;
			}
        }

        #endregion
        #region FINDER METHODS CALLED INTERNALLY

		public void notify(OMRequest oOMReq, OMNM oMnm ,object oCxt)
		{
			try {
				string sTransactionId;

				string sMsgType = null;

				// doInitialCheck classifies the reply: 0 means a failed response, -1 means drop it
				// silently, and any other value means go on reading it.
				int iReqResp = AppMain.PUB_oCommonFuns.doInitialCheck (oMnm, oOMReq, out sTransactionId);

				// The cast yields null if the request was not made with a Context; the later
				// member accesses rely on it being one.
				SymbolFinder.Context oContext = oCxt as SymbolFinder.Context;

				if(iReqResp == 0) {
					// Every branch removes the request from the connection before handling, so
					// each reply is processed once.
					AppMain.PUB_oOmneConn.removeBrdRequest (oOMReq);

					HandleFailedResponse (oMnm, oContext);

					return;
				}

				// A -1 result removes the request without notifying any listener.
				if(iReqResp == -1) {
					AppMain.PUB_oOmneConn.removeBrdRequest (oOMReq);

					return;
				}

				AppMain.PUB_oOmneConn.removeBrdRequest (oOMReq);

				// Field 32764 holds a message type. Its absence means an ordinary reply, which is
				// routed by request kind further down.
				if(oMnm.OMgetFieldCount (32764) > 0) {
					sMsgType = oMnm.OMgetDataString (32764, 0);
				}

				if(MainFrame.IsEmpty (sMsgType) == false) {
				  // Type "7" is the rejection that can be retried. CycleSymbol also gets the
				  // original request name so the retry goes to the same request.
				  if(sMsgType == "7") {
					  if(oContext.PUB_bCycle == false) {
						  HandleFailedResponse(oMnm, oContext);
					  } else {
						  if(oContext.PUB_sRequest == SEARCH_EXCHANGE) {
							  CycleExchange(oMnm, oContext);
						  } else if(oContext.PUB_sRequest == SEARCH_SYMBOL) {
							  CycleSymbol(oMnm, oContext, oOMReq.OMgetRequest());
						  } else {
							  AppMain.pMessage("Unhandled request");
						  }
					  }
				  } else {
						// Any other non-empty message type is reported as a failure without a
						// retry.
						HandleFailedResponse(oMnm, oContext);

						return;
					}
				}  else if(oContext.PUB_sRequest == SEARCH_EXCHANGE) {
					HandleExchangeResponse(oMnm, oContext);
				} else if (oContext.PUB_sRequest == SEARCH_SYMBOL) {
					HandleSymbolResponse(oMnm, oContext);
				} else {
					AppMain.pMessage("Unhandled request");
				}
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);
			}
		}

        /// <summary>
        /// Retries a rejected exchange search with the ticker in upper case.
        /// If the ticker is found, the server sends the exchange list for that ticker.
        /// </summary>
        private void CycleExchange( OMNM oMnm,Context oRqContext)
        {
            try {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    // Re-enters this method on the connection's thread through Invoke and returns,
                    // so the rest always runs on that thread.
                    AppMain.PUB_oOmneConn.Invoke(new OmnmContextWrap(CycleExchange), new object[] { oMnm, oRqContext });

                    return;
                }
				OmneRequestInfo oOmneRequestInfo;
				OmneRequestParams oOmneRequestParams;
				string sTicker;
				string sTickerToSend = null;

				sTicker = oRqContext.PUB_sSymbol;

				Context oContext = new Context();
				oContext.PUB_sSymbol = sTicker;
				oContext.PUB_sRequest = SEARCH_EXCHANGE;
				oContext.PUB_oContext = oRqContext.PUB_oContext;
				oContext.PUB_oCase = oRqContext.PUB_oCase;
				oContext.PUB_bDoNotRespond = oRqContext.PUB_bDoNotRespond;

				switch(oContext.PUB_oCase) {
				case StringCase.Camel:
					switch(oRqContext.PUB_oTried) {
					case StringCase.Camel:
						oContext.PUB_oTried = StringCase.Caps;
						sTickerToSend = sTicker.ToUpper ();

						break;
					case StringCase.Caps:
						HandleFailedResponse (oMnm, oContext);

						return;
					}
					break;
				// An all-capitals ticker has no other case left to try, so a rejection of it fails
				// right away.
				case StringCase.Caps:
					switch(oRqContext.PUB_oTried) {
					case StringCase.Caps:
						HandleFailedResponse (oMnm, oContext);

						return;
					}
					break;
				case StringCase.Small:
					switch(oRqContext.PUB_oTried) {
					case StringCase.Small:
						oContext.PUB_oTried = StringCase.Caps;
						sTickerToSend = sTicker.ToUpper ();

						break;
					case StringCase.Caps:
						HandleFailedResponse (oMnm, oContext);

						return;
					}
					break;
				}

				// Reached with null when the case pair matched no branch, for example Camel with a
				// PUB_oTried value other than Camel or Caps; this also ends in failure.
				if(sTickerToSend == null) {
					HandleFailedResponse (oMnm, oContext);

					return;
				}

				oOmneRequestInfo = new OmneRequestInfo ();
				oOmneRequestInfo.PUB_sRequestName = MRV_REFDATA;

				oOmneRequestParams = new OmneRequestParams ();
				oOmneRequestParams.PUB_iMnmIdKey = 10100;
				oOmneRequestParams.PUB_sValue = sTickerToSend;
				oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

				AppMain.PUB_oOmneConn.putBRDRequest (oOmneRequestInfo, this, oContext);
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);
			}
        }


        /// <summary>
        /// Retries a rejected symbol search with the ticker and the exchange in upper case.
        /// </summary>
        private void CycleSymbol(OMNM oMnm, Context oRqContext, string sRq)
        {
            try {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.Invoke(new ContextWrapS(CycleSymbol), new object[] { oMnm, oRqContext, sRq });

                    return;
                }
				OmneRequestInfo oOmneRequestInfo;
				OmneRequestParams oOmneRequestParams;
				string sTicker, sExchange;
				string sTickerToSend = null, sExchangeToSend = null;

				sTicker = oRqContext.PUB_sSymbol;
				sExchange = oRqContext.PUB_sExchange;

				Context oContext = new Context();
				oContext.PUB_sExchange = sExchange;
				oContext.PUB_sSymbol = sTicker;
				oContext.PUB_sRequest = SEARCH_SYMBOL;
				oContext.PUB_oContext = oRqContext.PUB_oContext;
				oContext.PUB_oCase = oRqContext.PUB_oCase;
				oContext.PUB_bNoExchange = oRqContext.PUB_bNoExchange;
				oContext.PUB_bGiveRawData = oRqContext.PUB_bGiveRawData;
				oContext.PUB_bDoNotRespond = oRqContext.PUB_bDoNotRespond;

				switch(oContext.PUB_oCase) {
				case StringCase.Camel:
					switch(oRqContext.PUB_oTried) {
					case StringCase.Camel:
						oContext.PUB_oTried = StringCase.Caps;
						sTickerToSend = sTicker.ToUpper ();

						// With no exchange searched, sExchange is null, so it must not be
						// upper-cased.
						if (oRqContext.PUB_bNoExchange == false) {
							sExchangeToSend = sExchange.ToUpper ();
						}

						break;
					case StringCase.Caps:
						HandleFailedResponse (oMnm, oContext);

						return;
					}
					break;
				case StringCase.Caps:
					switch(oRqContext.PUB_oTried) {
					case StringCase.Caps:
						HandleFailedResponse (oMnm, oContext);

						return;
					}
					break;
				case StringCase.Small:
					switch(oRqContext.PUB_oTried) {
					case StringCase.Small:
						oContext.PUB_oTried = StringCase.Caps;
						sTickerToSend = sTicker.ToUpper ();

						if (oRqContext.PUB_bNoExchange == false) {
							sExchangeToSend = sExchange.ToUpper ();
						}

						break;
					case StringCase.Caps:
						HandleFailedResponse (oMnm, oContext);

						return;
					}
					break;
				}

				if(sTickerToSend == null) {
					HandleFailedResponse (oMnm, oContext);

					return;
				}

				oOmneRequestInfo = new OmneRequestInfo();
				// sRq is the name of the rejected request, so a retry of an entitlement-chosen
				// request goes to the same place.
				oOmneRequestInfo.PUB_sRequestName = sRq;

				oOmneRequestParams = new OmneRequestParams();
				oOmneRequestParams.PUB_iMnmIdKey = 10100;
				oOmneRequestParams.PUB_sValue = sTickerToSend;
				oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

				if(oRqContext.PUB_bNoExchange == false) {
					oOmneRequestParams = new OmneRequestParams();
					oOmneRequestParams.PUB_iMnmIdKey = 10101;
					oOmneRequestParams.PUB_sValue = sExchangeToSend;
					oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);
				} else {
					// An exchange-less retry always uses MRV_REFDATA, whatever name sRq carried.
					oOmneRequestInfo.PUB_sRequestName = MRV_REFDATA;
				}

				AppMain.PUB_oOmneConn.putBRDRequest (oOmneRequestInfo, this, oContext);
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);
			}
        }

        /// <summary>
        /// Returns true only when each of the five reference fields appears at least once; a null
        /// message counts as incomplete.
        /// </summary>
        public bool IsAllReferenceDataPresent(OMNM oMnm)
        {
			if (oMnm == null) {
				return false;
			}

			if (oMnm.OMgetFieldCount (54384) == 0 || oMnm.OMgetFieldCount (54385) == 0 || oMnm.OMgetFieldCount (54386) == 0 ||
				oMnm.OMgetFieldCount(54387) == 0 || oMnm.OMgetFieldCount(54389) == 0 ) {
				return false;
			}

			return true;
        }

        /// <summary>
        /// HandleSymbolResponse is called when the server sends back the reference data of an instrument.
        /// The token of the instrument is passed to the OnSymbolSearch listeners.
        /// </summary>
        /// <param name="oMnm">OMNM sent by the server</param>
        /// <param name="oContext">The context of the search</param>
        private void HandleSymbolResponse(OMNM oMnm, Context oContext)
        {
            try {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.Invoke(new OmnmContextWrap(HandleSymbolResponse), new object[] { oMnm, oContext });

                    return;
                }
				
				// Exchange-less replies skip the reference-field check. Presence of a ticker
				// (10100) is enough to store the contract and report its token; otherwise null is
				// reported.
				if(oContext.PUB_bNoExchange == true) {
					if(oMnm.OMgetFieldCount (10100) > 0) {
						string sToken = LoginGetSymbolDetails.AddContractToStoreNoExchange (oMnm);	

						if(OnSymbolSearch != null && oContext.PUB_bDoNotRespond == false) {
							OnSymbolSearch(sToken, oContext.PUB_oContext);
						}
					} else {
						if(OnSymbolSearch != null && oContext.PUB_bDoNotRespond == false)
						{
							OnSymbolSearch(null, oContext.PUB_oContext);
						}
					}

					return;
				}
				

				// A missing reference field is treated like a failed search, which respects
				// PUB_bGiveRawData in HandleFailedResponse.
				if(IsAllReferenceDataPresent (oMnm) == false) {
					HandleFailedResponse (oMnm, oContext);

					return;
				}

				// In raw-data mode the contract is not added to the store. The token is built from
				// the reply's exchange and ticker, and the whole message goes to listeners as the
				// context.
				if(oContext.PUB_bGiveRawData == true) {
					if(oMnm.OMgetFieldCount (10100) > 0 && oMnm.OMgetFieldCount(10101) > 0) {
						string sToken = AppMain.generateToken (oMnm.OMgetDataString (10101, 0), oMnm.OMgetDataString (10100, 0));

						if(OnSymbolSearch != null && oContext.PUB_bDoNotRespond == false)
						{
							OnSymbolSearch(sToken, oMnm);
						}
					} else {
						if(OnSymbolSearch != null && oContext.PUB_bDoNotRespond == false)
						{
							OnSymbolSearch(null, oContext.PUB_oContext);
						}
					}

					return;
				}

				// AddContractToStore runs before the tick table check, so the contract is stored
				// even if notification is deferred or suppressed.
				string sToken2 = LoginGetSymbolDetails.AddContractToStore (oMnm);

				if(oMnm.OMgetFieldCount (54167) > 0) {
					string TickTableName = oMnm.OMgetDataString (54167, 0);

					// A tick table is requested only when the reply names one that
					// CalTick.PUB_oTickInc does not yet hold.
					if(TickTableName != null && TickTableName.Length != 0 && CalTick.PUB_oTickInc.ContainsKey (TickTableName) == false) {
						// When RqGetTickInc returns 1, this method returns without raising
						// OnSymbolSearch; any other value falls through to notify at once.
						if(PRI_oTickTableFinder.RqGetTickInc (sToken2, TickTableName, oContext.PUB_oContext) == 1) {
							return;
						}	
					}
				}

				if(OnSymbolSearch != null && oContext.PUB_bDoNotRespond == false)
				{
					OnSymbolSearch(sToken2, oContext.PUB_oContext);
				}
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);
			}
        }

        /// <summary>
        /// Reports a null token. The raw server message is passed when raw data was asked for, and
        /// the caller's context otherwise; nothing is raised when the respond flag is off.
        /// </summary>
        private void HandleFailedResponse(OMNM oMnm, Context oContext)
        {
            try
            {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.Invoke(new OmnmContextWrap(HandleFailedResponse), new object[] { oMnm, oContext });

                    return;
                }

				if(OnSymbolSearch != null && oContext.PUB_bDoNotRespond == false)
				{
					if(oContext.PUB_bGiveRawData == true) {
						OnSymbolSearch(null, oMnm);
					} else {
						OnSymbolSearch(null, oContext.PUB_oContext);
					}
				}
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);
			}
        }



         /// <summary>
         /// Reads the reply's exchange list and, for each exchange that passes ValidateExchange,
         /// queues a CLNT_IMAGE_RQ request for the ticker on that exchange. Each reply is then
         /// handled later as a symbol search.
         /// </summary>
         private void HandleExchangeResponse(OMNM oMnm, Context oRqContext)
        {
            try {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.Invoke(new OmnmContextWrap(HandleExchangeResponse), new object[] { oMnm, oRqContext });

                    return;
                }
				OmneRequestInfo oOmneRequestInfo;
				OmneRequestParams oOmneRequestParams;
				int iExchCount;
                string sTicker = null;

				// The ticker must come from the reply (field 10100), not from the request, and no
				// exchanges, no ticker or a null ticker all count as failure.
				if((iExchCount = oMnm.OMgetFieldCount (10101)) == 0) {
					HandleFailedResponse (oMnm, oRqContext);

					return;
				}

				if(oMnm.OMgetFieldCount (10100) == 0) {
					HandleFailedResponse (oMnm, oRqContext);

					return;
				}

				sTicker = oMnm.OMgetDataString (10100, 0);

				if(sTicker == null) {
					HandleFailedResponse (oMnm, oRqContext);

					return;
				}

				for(int iCnt = 0; iCnt < iExchCount; iCnt ++ ) {
					string sExchange = oMnm.OMgetDataString (10101, iCnt);

					if (EntitlementInfo.ValidateExchange (sExchange,PRI_bSpecialValidate) == true) {
						Context oContext = new Context();
						oContext.PUB_sRequest = SEARCH_SYMBOL;
						// Small with Tried set to Caps makes CycleSymbol fail at once, and
						// PUB_bCycle stays false, so these fan-out searches are never retried.
						oContext.PUB_oCase = StringCase.Small;
						oContext.PUB_oTried = StringCase.Caps;
						oContext.PUB_sSymbol = sTicker;
						oContext.PUB_sExchange = sExchange;
						oContext.PUB_bDoNotRespond = oRqContext.PUB_bDoNotRespond;

						// An int caller context is passed unchanged only for the entry at index 0
						// of the reply's list. Each later index gets -(value + 1); for example, 5
						// becomes -6.
						if(oRqContext.PUB_oContext is int) {
							if (iCnt == 0) {
								oContext.PUB_oContext = oRqContext.PUB_oContext;
							} else {
								// The index counts every exchange in the reply, including those
								// rejected by ValidateExchange, so the unchanged value goes out
								// only if the first listed exchange is accepted.
								oContext.PUB_oContext = -(((int)oRqContext.PUB_oContext) + 1);
							}
						} else {
							oContext.PUB_oContext = oRqContext.PUB_oContext;
						}

						oOmneRequestInfo = new OmneRequestInfo ();
						oOmneRequestInfo.PUB_sRequestName = ClientRequests.CLNT_IMAGE_RQ;

						oOmneRequestParams = new OmneRequestParams ();
						oOmneRequestParams.PUB_iMnmIdKey = 10100;
						oOmneRequestParams.PUB_sValue = sTicker;
						oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

						oOmneRequestParams = new OmneRequestParams ();
						oOmneRequestParams.PUB_iMnmIdKey = 10101;
						oOmneRequestParams.PUB_sValue = sExchange;
						oOmneRequestInfo.PUB_oRequestParams.Add (oOmneRequestParams);

						AppMain.PUB_oOmneConn.putBRDRequest (oOmneRequestInfo, this, oContext);
					}
                }
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);
			}
        }

        #endregion

        #region PRIVATE METHODS

		/// <summary>
		/// Counts upper-case characters against all others, so digits and symbols count as lower.
		/// For example, "ABC1" gives 3 upper and 1 other, which is Camel; "abc1" is Small and "ABC"
		/// is Caps.
		/// </summary>
		private static StringCase GetCase( string sValue)
		{
			try {
				int iUp = 0;
				int iLow = 0;

				for(int iCnt = 0; iCnt < sValue.Length; iCnt ++ ) {
					if(Char.IsUpper (sValue[iCnt])) {
						iUp ++ ;
					} else {
						iLow ++;
					}
				}

				// A string of length 0 satisfies this test first and is reported as Caps.
				if(iUp == sValue.Length) {
					return StringCase.Caps;
				}

				if(iLow == sValue.Length) {
					return StringCase.Small;
				}

				return StringCase.Camel;
			} catch(Exception ExpException) {
				AppMain.PUB_oCommonFuns.addToLog (ExpException);

				return StringCase.Camel;
			}
		}

		/// <summary>
		/// Raises OnSymbolSearch directly. It has no Context, so PUB_bDoNotRespond is not checked
		/// here.
		/// </summary>
		public void NotifyResults(string sToken, object oContext)
		{
			if(OnSymbolSearch != null)
			{
				OnSymbolSearch(sToken, oContext);
			}
		}
		#endregion
    }
}
