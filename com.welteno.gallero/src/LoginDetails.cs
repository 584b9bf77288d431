using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// Who is logged in: the credentials sent at login and what the login info reply tells about
    /// the user. The order login's details hold the market data login's in MKT.
    /// </summary>
    public class LoginDetails
    {
        /// <summary>
        /// User types as the login info reply sends them (sUserType).
        /// </summary>
        public enum USER_TYPE
        {
            ADMIN = 0,
            FCM_ADMIN = 1,
            IB_ADMIN = 2,
            TRADER = 3,
            IB_VIEWER = 4
        }

        public enum UserType
        {
            FCM = 1,
            SALES_REP = 2,
            TRADER = 3
        }

        public const int USER_BAD_LOGIN = 0;
        public const string USER_COMP_FCM_DEMO_ACCOUNT = "1";
        public const string USER_COMP_SAFE = "2";
        public const string USER_COMP_TRADER = "3";

        public const string REQUEST_CONTXT_LOGIN_ORDER = "login_order";
        public const string REQUEST_CONTXT_LOGIN_PRICE = "login_price";
        public const string REQUEST_CONTXT_DUMMY_LOGIN = "dummy_login";
        public const string REQUEST_CONTXT_LOGOUT = "logout";

        public LoginDetails MKT;

        public string sUser;
        public string sPassword;
        public string sPwduEnc;
        public string sSystem;
        public string sGateway;
        public string sSource;
        public bool bRemember;
        public bool bAgg;
        public bool bSelLoad;
        public bool bSelLoadEffective;

        public string sUserType;
        public string sFCMID;
        public string sIBID;
        public string sFCMName;
        public string sIbName;
        public bool bTrader;
        public bool bReadOnlyUser;
        public bool bTradeCopy;
        public int iPulseOrderLimit;
        public string sLoginExpiration;

        public string sFirstName;
        public string sLastName;
        public string sEmail;
        public string sAddr1;
        public string sAddr2;
        public string sAddrCity;
        public string sState;
        public string sAddrZip;
        public string sCountry;
        public string sPhone_W;
        public string sPhone_R;
        public string sPhone_M;

        public string sSessionsCur;
        public string sSessionsMax;
        public string sSessionsPk;

        public LoginDetails()
        {
        }

        /// <summary>
        /// bWithMarket also creates the market data login's details (MKT).
        /// </summary>
        public LoginDetails(bool bWithMarket)
        {
            if (bWithMarket)
                MKT = new LoginDetails();
        }

        /// <summary>
        /// Selective load chosen at login takes effect once the order login is confirmed.
        /// </summary>
        public void SetSelLoadOnEffective()
        {
            bSelLoadEffective = bSelLoad;
        }

        public void EnableSelLoad()
        {
            bSelLoad = true;
            bSelLoadEffective = true;
        }
    }
}
