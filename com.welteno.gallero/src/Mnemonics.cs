namespace com.welteno.gallero
{
	/// <summary>
	/// Field ids of the user, login, market data and tick table messages, grouped by the message
	/// they belong to. Where MnmIds already names the same field, the id is taken from there.
	/// </summary>
	public static class Mnemonics
	{
		public static class SsoMnemonics
		{
			public const int MNM_mtrdr_user_type_user_key = MnmIds.MNM_USER_TYPE;
			public const int MNM_mtrdr_fcm_id_user_key = MnmIds.MNM_FCM_ID;
			public const int MNM_mtrdr_ib_id_user_key = MnmIds.MNM_IB_ID;
			public const int MNM_mtrdr_first_name_user_key = MnmIds.MNM_FIRST_NAME;
			public const int MNM_mtrdr_last_name_user_key = MnmIds.MNM_LAST_NAME;
			public const int MNM_mtrdr_country_user_key = MnmIds.MNM_COUNTRY_CODE;
			public const int MNM_mtrdr_state_user_key = 44514;
			public const int MNM_mtrdr_user_address_1_user_key = MnmIds.MNM_ADDR_STREET_1;
			public const int MNM_mtrdr_user_address_2_user_key = MnmIds.MNM_ADDR_STREET_2;
			public const int MNM_mtrdr_user_address_3_user_key = MnmIds.MNM_ADDR_CITY;
			public const int MNM_mtrdr_user_phone_1_user_key = MnmIds.MNM_PHONE_MOBILE;
			public const int MNM_mtrdr_user_phone_2_user_key = MnmIds.MNM_PHONE_WORK;
			public const int MNM_mtrdr_user_phone_3_user_key = MnmIds.MNM_PHONE_RESIDENCE;
			public const int MNM_mtrdr_user_zipcode_user_key = MnmIds.MNM_ADDR_ZIP;
			public const int MNM_mtrdr_user_email_user_key = MnmIds.MNM_EMAIL_ADDR;
			public const int MNM_mtrdr_login_expiration_user_key = MnmIds.MNM_LOGIN_EXPIRATION;
			public const int MNM_mtrdr_trade_copier_status_key = MnmIds.MNM_USER_ORDER_COPY_STATUS;
			public const int MNM_mtrdr_read_only_user_key = MnmIds.MNM_USER_READ_ONLY;
			public const int MNM_mtrdr_max_ops_user_key = MnmIds.MNM_MAX_PULSE_ORDER_LIMIT;
			public const int MNM_mtrdr_product_id_brd = 749;
			public const int MNM_mtrdr_i18_on_off_key = 44600;
			public const int MNM_mtrdr_i18_user_settable_key = 44601;
			public const int MNM_mtrdr_product_trading_rights_on_user_key = 44602;
			public const int MNM_mtrdr_selected_fill_id = 44603;
			public const int MNM_mtrdr_site_identifier = 44604;
		}

		public static class UserMnemonics
		{
			public const int MNM_user_user_id = MnmIds.MNM_USER;
			public const int MNM_user_user_int = 44605;
			public const int MNM_user_sessions_max = 44606;
			public const int MNM_user_sessions_current = MnmIds.MNM_OP_CURRENT_SESSION_COUNT;
			public const int MNM_user_sessions_peak = MnmIds.MNM_OP_PEAK_SESSION_COUNT;
			public const int MNM_user_sessions_max_mkt = 44607;
			public const int MNM_user_sessions_current_mkt = MnmIds.MNM_TP_CURRENT_SESSION_COUNT;
			public const int MNM_user_sessions_peak_mkt = MnmIds.MNM_TP_PEAK_SESSION_COUNT;
			public const int MNM_trading_politics = 44608;
			public const int MNM_no_trade_symbol_control = 44609;
		}

		public static class MarketDataMnemonics
		{
			public const int MNM_ticker_plant_key = 44610;
		}

		public static class TickTableMnemonics
		{
			public const int MNM_tick_level = 44611;
			public const int MNM_tick_increment_key = 44612;
			public const int MNM_tick_per_increment = 44613;
			public const int MNM_tick_price = 44614;
		}

		public static class LoginMnemonics
		{
			public const int MNM_login_logout = MnmIds.MNM_LOGOUT_MESSAGE;
			public const int MNM_login_connectivity_message = 44615;
		}

		public static class MessageMnemonics
		{
			public const int MNM_message_severity = 44616;
		}

		public static class InitialRoutineMnemonics
		{
			public const int PLD_EVT_ERROR = 44617;
		}

		public static class RestrictionsMnemonics
		{
			public const int MNM_restriction_keys = 44618;
			public const int MNM_restriction_value = MnmIds.MNM_TRADING_RESTRICTION;
		}

		public static class RmsAccountMnemonics
		{
			public const int MNM_rms_account = 44619;
		}
	}
}
