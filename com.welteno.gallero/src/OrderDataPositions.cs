/*
 * Gives a name to the zero-based position of each field in an order update event, so code that
 * reads or writes such an event can use a name in place of a raw index. Every member is an int
 * constant on one class. The class has no methods and no instance state. Checked one by one, the
 * values run from 0 to 201 with no gaps and no repeats, which gives 202 distinct positions. Any
 * indexed store holding one event must therefore have at least 202 entries before every constant
 * here can address a slot in it.
 */
using System;

/**
   Constants for the field positions of an order update event.
 */

namespace com.welteno.gallero
{
    /// <summary>
    /// Every member is const, so the compiler copies each value into the code that uses it. If a
    /// number here changes, callers that were already built keep the old position until they are
    /// rebuilt against this class.
    /// </summary>
    [Serializable()]
	public class OrderDataPositions
	{
		/// <summary>
		/// Numbering starts at zero, so a constant of value n names the (n+1)th field. For example,
		/// ORDER_ID at 16 is the seventeenth field and FIRM_N_SESSION_ID at 201 is the two hundred
		/// and second.
		/// </summary>
		public const int ACCOUNT_ID					= 0;
		public const int ACCOUNT_TYPE				= 1;
		public const int BT_ACCOUNT_ID				= 2;
		public const int CBOT_USER_ID				= 3;
		public const int CTI_CODE					= 4;
		public const int CUSTOMER_FIRM				= 5;
		public const int CUSTOMER_REFERENCE			= 6;
		public const int EXCHANGE_CODE				= 7;
		public const int EXCHANGE_TOKEN				= 8;
		public const int FCM_ID						= 9;
		public const int GIVEUP_INDICATOR			= 10;
		public const int GUI_ID						= 11;
		public const int IB_ID						= 12;
		public const int INSTRUMENT_TYPE			= 13;
		public const int MEMBER_ID					= 14;
		public const int BASKET_ID					= 15;
		/// <summary>
		/// ORDER_ID at 16 and ORIGINAL_ORDER_ID at 17 are separate slots. Code that copies one into
		/// the other must use both names and not assume that either slot is a copy of the other.
		/// </summary>
		public const int ORDER_ID					= 16;
		public const int ORIGINAL_ORDER_ID			= 17;
		public const int OPEN_CLOSE					= 18;
		public const int ORDER_BUY_SELL				= 19;
		public const int ORDER_DISCLOSED_QTY		= 20;
		public const int ORDER_GENERATION_TYPE		= 21;
		public const int ORDER_ITEM_ID				= 22;
		public const int ORDER_LIMIT_PRICE			= 23;
		public const int ORDER_MINIMUM_QTY			= 24;
		public const int ORDER_ORIGINAL_QTY			= 25;
		public const int ORDER_REQUEST_TYPE			= 26;
		public const int ORDER_STATUS				= 27;
		public const int ORDER_TIME_IN_FORCE		= 28;
		public const int ORDER_TRIGGER_PRICE		= 29;
		public const int ORDER_TYPE					= 30;
		public const int ORDER_VALIDITY_DATE		= 31;
		public const int PRODUCT_CODE				= 32;
		public const int PULL_OPTIONS				= 33;
		public const int REVISION_TYPE				= 34;
		public const int ROUTE						= 35;
		public const int SESSION_ID					= 36;
		public const int SUB_ACCOUNT				= 37;
		public const int TIME_STAMP					= 38;
		/// <summary>
		/// SECONDS_SINCE_BOE at 39 and USECS at 65 are not next to each other in the numbering. Any
		/// code that reads them as a pair has to look up both names rather than step from one
		/// position to the next.
		/// </summary>
		public const int SECONDS_SINCE_BOE 			= 39;
		public const int TOKEN						= 40;
		public const int TOM_WAVE_ID				= 41;
		public const int TRADE_EXCHANGE				= 42;
		public const int TRADER_ID					= 43;
		public const int TRIGGER_VOLUME				= 44;
		public const int USER_ID					= 45;
		public const int AVEG_PRICE					= 46;
		public const int CANCEL_PENDING_QTY			= 47;
		public const int CANCELLED_QTY				= 48;
		public const int DELIVERY_INSTRUCTIONS		= 49;
		public const int EXCH_ORDER_ID				= 50;
		public const int FILL_QTY					= 51;
		public const int FILL_VALUE					= 52;
		public const int MONTH_CODE					= 53;
		public const int ORDER_COUNT				= 54;
		public const int ORDER_TIME_STAMP			= 55;
		public const int PENDING_QTY				= 56;
		public const int PRODUCT_TYPE				= 57;
		public const int QTY_RELEASE_PENDING		= 58;
		public const int STOP_VALUE					= 59;
		public const int STOP_SIZE					= 60;
		public const int TOM_ORDER_DATE				= 61;
		public const int TOM_ORDER_ID				= 62;
		public const int SYMBOL						= 63;
		public const int TRIGGER_PRICE				= 64;
		public const int USECS						= 65;
		public const int REJECTION_REASON			= 66;
		public const int COMPLETION_REASON			= 67;
		public const int USER_MSG					= 68;		
		public const int ACCOUNT_KEY				= 69;		
        /// <summary>
        /// From here, fields whose names share a prefix sit in adjacent runs. RQ_SENT_ takes 71 to
        /// 73, RQ_RCVD_ takes 74 to 76, GW_RQ_FROMCT_ takes 77 to 79 and GW_RQ_TOCT_ takes 80 to
        /// 82. Renumbering one member of a run without moving the others splits the run.
        /// </summary>
        public const int COR_SEQUENCE_NUMBER		= 70;
        public const int RQ_SENT_SSBOE				= 71;
        public const int RQ_SENT_USECS              = 72;
        public const int RQ_SENT_OUTBUFF			= 73;
        public const int RQ_RCVD_SSBOE              = 74;
        public const int RQ_RCVD_USECS              = 75;
		public const int RQ_RCVD_OUTBUFF			= 76;
		public const int GW_RQ_FROMCT_SSBOE			= 77;
		public const int GW_RQ_FROMCT_USECS			= 78;
		public const int GW_RQ_FROMCT_OUTBUFF		= 79;
		public const int GW_RQ_TOCT_SSBOE			= 80;
		public const int GW_RQ_TOCT_USECS			= 81;
		public const int GW_RQ_TOCT_OUTBUFF			= 82;
		public const int BRD_RCVD_SSBOE				= 83;
		public const int BRD_RCVD_USECS				= 84;
		/// <summary>
		/// The two RTT positions at 85 and 86 follow BRD_RCVD_SSBOE and BRD_RCVD_USECS. They sit
		/// apart from RQ_RCVD_SSBOE and RQ_RCVD_USECS at 74 and 75, even though one of them shares
		/// that prefix.
		/// </summary>
		public const int RQ_RCVD_RTT				= 85;
		public const int BRD_RCVD_RTT				= 86;
		public const int TRIGGER_SYMBOL				= 87;
		public const int TRIGGER_EXCHANGE			= 88;
		public const int TRIGGER_CONDITION			= 89;
		public const int COMPARE_FIELD				= 90;
		public const int TRIGGER_TOKEN				= 91;
		public const int MOD_PENDING_SIZE			= 92;
		public const int OPERATION_ID				= 93;
		public const int OPERATION_TYPE				= 94;
		public const int APPLICATION				= 95;
		public const int VERSION					= 96;
		public const int ORIGIN						= 97;		
		public const int OM_ORDER_TYPE				= 98;
		public const int RELEASE_SSBOE				= 99;
		public const int RELEASE_TIMESTAMP			= 100;
		public const int ORG_USER					= 101;
		public const int ORG_APP					= 102;
		public const int ORG_APP_VERSION			= 103;
		public const int LIBRARY					= 104;
		public const int LIB_VERSION				= 105;
		public const int ELAPSED_TIME				= 106;
		public const int CREATE_TIME				= 107;
		public const int MAX_SHOW_QTY				= 108;
		public const int TRADING_VENUE				= 109;		
		public const int DISPLAY_INDICATOR			= 110;		
		public const int LIQUIDITY_INDICATOR		= 111;		
		public const int ACCESS_FEE					= 112;		
		public const int CANCEL_AFTER				= 113;		
		public const int RELEASE_USECS				= 114;		
		public const int TRANSIT_TIME				= 115;		
		public const int TOTAL_EXCH_FEE				= 116;		
		public const int SEQUENCE_NUMBER_CUR		= 117;		
		public const int BROKER_DEALER_COMM			= 118;		
		public const int EXTRA_BROKER_COMM			= 119;		
		public const int TOTAL_SEC_FEE				= 120;		
		public const int TOTAL_NSCC_DTC_FEE			= 121;		
		public const int TOTAL_COMMISSION			= 122;		
		public const int TOTAL_FILLSIZE_COMM		= 123;		
		public const int AVGFILL_COMM				= 124;		
		public const int TOTAL_EXCGFEE_COMM			= 125;		
		public const int STATUS_DISPLAY				= 126;		
		public const int SINGLE_TICKET_COMM			= 127;		
		public const int CREATE_TIME_SSBOE			= 128;		
		public const int CLEARING_FIRM				= 129;		
		public const int ORDER_LATENCY				= 130;		
		public const int EXECUTING_VENUE			= 131;		
		/// <summary>
		/// EVT_RECEIPT_SSBOE and EVT_RECEIPT_USECS take 132 and 133, which keeps this pair adjacent
		/// in the same way as the earlier request timing runs.
		/// </summary>
		public const int EVT_RECEIPT_SSBOE			= 132;
		public const int EVT_RECEIPT_USECS			= 133;
		public const int ASK_PRICE					= 134;
		public const int ASK_SIZE					= 135;
		public const int BID_PRICE					= 136;
		public const int BID_SIZE					= 137;
		public const int TRAILING_FIELD_ID			= 138;
		public const int TRAILING_TICKS				= 139;
		public const int ORDER_RELEASE_COMMAND		= 140;
		public const int MESSAGE_CREATOR			= 141;
		public const int MANUAL_OR_AUTO				= 142;
		public const int RELEASE_AT_MKT_MODE		= 143;
		/// <summary>
		/// The CANCEL_RELEASE_ pair at 144 and 145 is followed by CANCEL_TIMESTAMP at 146. This
		/// repeats the SSBOE, USECS and timestamp order that MARKET_AT_ uses later at 171 to 173.
		/// </summary>
		public const int CANCEL_RELEASE_SSBOE		= 144;
		public const int CANCEL_RELEASE_USECS		= 145;
		public const int CANCEL_TIMESTAMP			= 146;
		public const int ORIGINAL_BASKET_ID			= 147;
		public const int WINDOW_NAME				= 148;
		public const int ORG_WINDOW_NAME			= 149;
		public const int BRACKET_TYPE				= 150;
		public const int EXCH_GTWY_DEV_NAME			= 151;
		public const int EXCH_GTWY_UNIQUE_NAME		= 152;
		public const int RELEASE_CONDITION			= 153;
		public const int RELEASE_CONDITION_TEXT		= 154;
		public const int USER_TAG					= 155;
		public const int LIMIT_PRICE_FIELD_ID		= 156;
		public const int LIMIT_PRICE_TICKS			= 157;
		public const int STOP_PRICE_FIELD_ID		= 158;
		public const int STOP_PRICE_TICKS			= 159;
		public const int ACTUAL_QTY_FILLED			= 160;
		public const int TR_STOP_TRG_TICKS			= 161;
		public const int LINKED_BASKET_IDS			= 162;
		public const int INDICATOR					= 163;
		public const int SOURCE						= 164;
		public const int EXCH_GTWY_HOLD_STATUS		= 165;
		/// <summary>
		/// SOURCE_SSBOE and SOURCE_NSECS take 166 and 167, and the JOP_ pair takes 168 and 169.
		/// These pairs end in NSECS where the earlier pairs end in USECS, so their second slots are
		/// not interchangeable with those.
		/// </summary>
		public const int SOURCE_SSBOE				= 166;
		public const int SOURCE_NSECS				= 167;
		public const int JOP_SSBOE					= 168;
		public const int JOP_NSECS					= 169;
		public const int MARKET_AFTER				= 170;
		public const int MARKET_AT_SSBOE			= 171;
		public const int MARKET_AT_USECS			= 172;
		public const int MARKET_AT_TIMESTAMP		= 173;
		public const int MARKET_WHEN_TOUCHED		= 174;
		public const int MARKET_ON_REJECT			= 175;
		public const int TRADE_DATE					= 176;
		// ACCOUNTING
		public const int MODIFY_COUNT				= 177;
		/// <summary>
		/// The run under the accounting heading covers 177 to 188. It continues directly from
		/// TRADE_DATE at 176, so the heading groups the names and does not mark a break in the
		/// numbering.
		/// </summary>
		public const int CANCEL_COUNT				= 178;
		public const int COMM_FILL_RATE				= 179;
		public const int OPEN_POSITION_PNL			= 180;
		public const int MTM_ACCOUNT				= 181;
		public const int CLOSED_POSITION_PNL		= 182;
		public const int CASH_ON_HAND				= 183;
		public const int ACCOUNT_BALANCE			= 184;
		public const int MIN_UNUSED_MARGIN_BALANCE	= 185;
		public const int EXCESS_BUY_MARGIN			= 186;
		public const int MARGIN_BALANCE				= 187;
		public const int RESERVED_MARGIN			= 188;

		/// <summary>
		/// Numbering picks up at 189, straight after RESERVED_MARGIN at 188. REQUIRED_MARGIN at 193
		/// therefore sits outside the accounting run, even though its name resembles the margin
		/// fields there.
		/// </summary>
		public const int BR_FIELD					= 189;
		public const int BR_TICKS					= 190;
		public const int BR_TRIGGER_TICKS			= 191;
		public const int STOP_REV_MUL				= 192;
		public const int REQUIRED_MARGIN			= 193;
		
		/// <summary>
		/// The wider alignment from here on is only layout. These constants continue the same
		/// single sequence, 194 to 201.
		/// </summary>
		public const int EXT_SYSTEM						  = 194;
		public const int EXT_USER_ID                      = 195;
		public const int TRADE_PRICE					  = 196;
		public const int FPRICE_TO_QPRICE				  = 197;
		public const int ORG_ROUTE						  = 198;
		public const int MKT_EXCH_ORDER_ID				  = 199;
		public const int LAST_FILL_TIME					  = 200;
		/// <summary>
		/// FIRM_N_SESSION_ID holds the highest position, 201, so the next new field would take 202
		/// and raise the minimum store size to 203. Reusing any value already listed would make two
		/// names read and write the same slot.
		/// </summary>
		public const int FIRM_N_SESSION_ID				  = 201;

	}
}
