/*
 * Holds request names as public strings of two kinds: const values fixed at compile time, and
 * static fields, some of which the static constructor assigns. The private constructor keeps the
 * class from being instantiated, so every value is read through the class name. The values are
 * lowercase words joined by underscores, and several come in families that differ only in a level
 * word (fcm, ib, user, account) or a suffix.
 */
namespace com.welteno.gallero
{
    public class ClientRequests
    {
        /// <summary>
        /// These are static, not const and not readonly, so any code can reassign them. The static
        /// constructor below assigns only some of them, and a static string field starts out null
        /// until something assigns it.
        /// </summary>
        public static string CLIENT_LOGIN;
        public static string CLIENT_LOGOUT;
        public static string CLNT_SHOW_ORD_HIST;
        public static string CLNT_PLACE_ORDER;
        public static string CLNT_MODIFY_ORDER;
        public static string CLNT_PULL_ALL_ORDER;
        public static string CLNT_PULL_ORDER;
        public static string CLNT_POSITIONS_EXIT;
        public static string CLNT_POS_EXIT_SINGL;
        public static string CLNT_SHOW_ORDERS;
        public static string CLNT_SHOW_POS;
        public static string CLNT_SHOW_FILLS;
        public static string CLNT_LS_ACCOUNTS_FCM;
        public static string CLNT_LS_ACCOUNTS_IB;
        public static string CLNT_LS_ACC_FOR_USR;
        public static string CLNT_LS_ACCOUNTS_USR;
        public static string CLNT_PWD_RESET;
        public static string CLNT_LIST_USERS;
        public static string CLNT_GET_IB;
        public static string CLNT_GET_FCM;
        public static string CLNT_CHANGE_PWD;
        public static string CLNT_SEARCH_BTREE;
        public static string CLNT_ADMIN_BRDCAST;
        public static string CLNT_GET_USERINFO;
        public static string CLNT_GET_ACC_INFO;
        public static string CLNT_SET_ACC_RMS_SETTING;
        public static string CLNT_GET_ACC_RMS_SETTING;
        public static string CLNT_GET_PDT_RMS_SETTING;
        public static string CLNT_SET_PDT_RMS_SETTING;
        public static string CLNT_GET_LOGIN_INFO;
        public static string CLNT_GET_FCM_INFO;
        public static string CLNT_GET_IB_INFO;
        public static string CLNT_GET_ORDER_PARAMS;
        public static string CLNT_GET_ROTH_TRADES;
        public static string CLNT_MANUAL_CANCEL;
        public static string CLNT_GET_CASH_ON_HAND;
        public static string CLNT_SET_CASH_ON_HAND;
        public static string CLNT_SET_CHECK_CASH_ON_HAND;
        public static string CLNT_SET_USER_STATUS;
        public static string CLNT_SHOW_OH_DATES;
        public static string CLNT_SHOW_OH_SUMMARY;
        public static string CLNT_SHOW_OH_DETAIL;
        public static string CLNT_POST_ORDER_TIME;
        public static string CLNT_IMAGE_RQ;
        public static string CLNT_GET_ORDER_BOOK;
        public static string CLNT_MRV_OPTION_SHOW_TREE_KOI;
        public static string CLNT_MRV_OPTION;
        public static string CLNT_OH_DATES;
        public static string CLNT_OH_SUMMARY;
        public static string CLNT_ANTISUBSCRIBE;
        public static string CLNT_UNANTISUBSCRIBE;
        public static string MAITRE_ADD_ACCOUNT;
        public static string MAITRE_MOD_ACCOUNT;
        public static string MAITRE_ASSIGN_ACCOUNT;
        public static string MAITRE_REMOVE_ACCOUNT;
        public static string MRV_SET_SETTINGS;
        public static string MRV_GET_SETTINGS;
        public static string MRV_GET_PRODUCTS;
        public static string MRV_STRATEGY;
        public static string MRV_STRATEGY_KOI;
        public static string MRV_SYNTHETIC;
        public static string MRV_SYNTHETIC_KOI;
        public static string CLNT_SUBMIT_OCO_ORDER;
        public static string MRV_SET_BRACKET_TEMPLATE;
        public static string MRV_GET_BRACKET_TEMPLATE_KOI;
        public static string MRV_DELETE_BRACKET_TEMPLATE;
        public static string CLNT_SUBMIT_BRACKET_ORDER;
        public static string LOAD_REF_DATA;
        public static string MRV_SEARCH_SYM_BY_DESC;
        public static string CLNT_TICKTABLE_RQ;
        public static string MAITRE_MOD_USER;
        public static string EDIT_SOD;
        /// <summary>
        /// A const is copied into each calling assembly at compile time, so changing one of these
        /// strings means rebuilding every assembly that reads it. Reading a const also does not run
        /// the static constructor.
        /// </summary>
        public const string FORCE_LOGOFF = "force_log_off_user";
        public const string AG_ACCEPT = "accept_agreement";
        public const string AG_SET_PROF = "set_welteno_market_data_self-certification_status";
        /// <summary>
        /// The value is AG_SET_PROF's value with _pnr appended, so the two must stay distinct
        /// strings.
        /// </summary>
        public const string AG_SET_PROF_N = "set_welteno_market_data_self-certification_status_pnr";
        public const string AG_UNACCEPTED = "list_unaccepted_agreements";
        public const string AG_ACCEPTED = "list_accepted_agreements";
        public const string AG_AG = "mrv_agreement";
        /// <summary>
        /// UP_GET_UPDATE and UP_GET_TBL build on this value with extra words; the _show_tree_koi
        /// ending they use also appears in GET_LEGS.
        /// </summary>
        public const string UP_GET_VERSION = "mrv_application";
        public const string UP_GET_UPDATE = "mrv_application_show_tree_koi";
        public const string UP_GET_TBL = "mrv_application_tbl_show_tree_koi";
        public const string LINK_ORDERS = "om_process_link_orders";
        public const string GET_ENT_STATUS = "show_fcm_bd_entitlement_status";
        public const string GET_USR_EXCH = "list_exchange_permissions";
        public const string GET_FRM_EXCH = "list_firm_exchange_permissions";
        public const string GET_EXCH_RTE = "get_exchange_routes";
        /// <summary>
        /// Although it sits among the consts, this is a static field set in the static constructor,
        /// so its value is read at run time and can be replaced.
        /// </summary>
        public static string MRV_REFDATA;
        /// <summary>
        /// User-level autoliquidate setters for fcm and ib are consts here, while the
        /// CLNT_SET_AUTO_LIQ family further down is static and gets its values from the static
        /// constructor.
        /// </summary>
        public const string SET_AUTOLQ_USR = "set_fcm_autoliquidate_user";
        public const string SET_AUTOLQ_USR_IB = "set_ib_autoliquidate_user";
        public static string CLNT_OPT_RQ;
        public static string CLNT_OPT_WPC;
        public const string GET_LEGS = "mrv_leg_show_tree_koi";
        public const string GET_BRACKET = "show_brackets";
        public const string GET_BRKT_STP = "show_bracket_stops";
        public const string GET_MBO = "get_position_in_queue_info";
        public const string MODIFY_BR_TGT = "update_target_bracket_level";
        public const string MODIFY_BR_STP = "update_stop_bracket_level";
        public static string CLNT_LS_ACC_FCM_BY_STATUS;
        public static string CLNT_LS_ACC_IB_BY_STATUS;
        public static string CLNT_SET_AUTO_LIQ;
        public static string CLNT_SET_AUTO_LIQ_PRODUCT;
        public static string CLNT_SET_AUTO_LIQ_IB;
        public static string CLNT_SET_AUTO_LIQ_PRODUCT_IB;
        public const string MRV_UNDERLYING_WPC = "mrv_underlying_wpc";
        public static string CLNT_SET_ACC_RMS_SETTING_USER;
        public static string CLNT_SET_PDT_RMS_SETTING_USER;
        public const string SET_SMAC_FCM = "set_smac_fcm_product";
        public const string SET_SMAC_IB = "set_smac_ib_product";
        public const string SET_SMAC_ACC = "set_smac_account_product";
        public const string SET_NTS_FCM = "set_no_trade_fcm";
        public const string SET_NTS_IB = "set_no_trade_ib";
        public const string SET_NTS_ACC = "set_no_trade_account";
        public const string SET_LIQ_ONLY = "set_liq_only";
        public const string SET_LIQ_ONLY_IB = "set_ib_liq_only";
        public const string SET_LIQ_ONLY_TR = "set_user_liq_only";
        public const string PLUGIN_CONN = "plugin_connect";
        public const string PLUGIN_DISCONN = "plugin_disconnect";
        public const string GET_MP = "get_min_bars";
        public const string RESET_ALTV = "reset_auto_liquidate_threshold_value";
        public const string RESET_ALTV_EOD = "reset_auto_liquidate_eod_threshold_value";
        public const string RST_ALTV_IB = "reset_ib_auto_liquidate_threshold_value";
        public const string RST_ALTV_EOD_IB = "reset_ib_auto_liquidate_eod_threshold_value";
        public const string SET_PEAK_BAL = "set_peak_account_balance";
        /// <summary>
        /// These three static fields get values in the static constructor. Their values are the
        /// reset names for the fcm, ib and user levels of the soft-limit balance, and they follow
        /// the same reset_..._auto_liquidate pattern as the RESET_ALTV consts above.
        /// </summary>
        public static string RST_SLL_FCM;
        public static string RST_SLL_IB;
        public static string RST_SLL_TRD;
        /// <summary>
        /// The get and set liquidation-criteria names come in fcm, ib and user triples. The names
        /// in each triple differ only in the get or set prefix and the level word.
        /// </summary>
        public const string GET_AL_CRI_FCM = "get_fcm_multiple_liquidation_criteria";
        public const string GET_AL_CRI_IB = "get_ib_multiple_liquidation_criteria";
        public const string GET_AL_CRI_USR = "get_user_multiple_liquidation_criteria";
        public const string SET_AL_CRI_FCM = "set_fcm_multiple_liquidation_criteria";
        public const string SET_AL_CRI_IB = "set_ib_multiple_liquidation_criteria";
        public const string SET_AL_CRI_USR = "set_user_multiple_liquidation_criteria";
        public const string SET_TBILL_BAL = "set_tbill_balance";
        public const string GET_CPY_TRADES = "get_order_copy_accounts";
        public const string GET_CPY_TRD_SYS = "get_order_copy_system";
        /// <summary>
        /// The copy-trading names pair up: set, enable, disable and remove each have an _L form
        /// ending in leader_account and an _F form ending in follower_account.
        /// </summary>
        public const string SET_CPY_TRD_L = "omd_set_order_copy_leader_account";
        public const string SET_CPY_TRD_F = "omd_set_order_copy_follower_account";
        public const string EN_CPY_TRD_L = "omd_enable_order_copy_leader_account";
        public const string EN_CPY_TRD_F = "omd_enable_order_copy_follower_account";
        public const string DIS_CPY_TRD_L = "omd_disable_order_copy_leader_account";
        public const string DIS_CPY_TRD_F = "omd_disable_order_copy_follower_account";
        public const string REM_CPY_TRD_L = "omd_remove_order_copy_leader_account";
        public const string REM_CPY_TRD_F = "omd_remove_order_copy_follower_account";
        public const string SHOW_PRF_HIS = "show_performance_history";
        public const string SHOW_FILL_HIS = "show_fill_history";
        public const string OJR_READ_PNL = "ojr_read_pnl";

        /// <summary>
        /// Runs once, before the first access to any static field of the class, and assigns values
        /// to only some of the static fields.
        /// </summary>
        static ClientRequests()
        {
            MAITRE_MOD_USER = "modify_user";
            EDIT_SOD = "edit_sod";
            MRV_REFDATA = "mrv_refdata";
            // CLNT_OPT_WPC's value is CLNT_OPT_RQ's value with _wpc appended.
            CLNT_OPT_RQ = "ouxs";
            CLNT_OPT_WPC = "ouxs_wpc";
            CLNT_LS_ACC_FCM_BY_STATUS = "get_accounts_fcm_by_status";
            CLNT_LS_ACC_IB_BY_STATUS = "get_accounts_ib_by_status";
            CLNT_SET_AUTO_LIQ = "set_user_auto_liquidate";
            CLNT_SET_AUTO_LIQ_PRODUCT = "set_user_auto_liquidate_product";
            CLNT_SET_AUTO_LIQ_IB = "set_ib_auto_liquidate";
            CLNT_SET_AUTO_LIQ_PRODUCT_IB = "set_ib_auto_liquidate_product";
            CLNT_SET_ACC_RMS_SETTING_USER = "set_user_account_risk_management";
            CLNT_SET_PDT_RMS_SETTING_USER = "set_user_product_risk_management";
            RST_SLL_FCM = "reset_fcm_auto_liquidate_soft_limit_balance";
            RST_SLL_IB = "reset_ib_auto_liquidate_soft_limit_balance";
            RST_SLL_TRD = "reset_user_auto_liquidate_soft_limit_balance";
        }

        /// <summary>
        /// Private and empty, so the class cannot be created from outside and only carries static
        /// values.
        /// </summary>
        private ClientRequests()
        {
        }
    }
}
