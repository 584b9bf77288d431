/*
 * Defines numeric field identifiers as public integer constants in one class that holds no state
 * and no methods, so callers read them by type name, for example OMFieldIds.MNM_TEXT. The first
 * four constants set bounds: identifiers run from 0 to 65535, and 32000 to 32767 is marked as a
 * reserved band. Every constant from MNM_TRACE through MNM_RESPONSE falls inside that band. The
 * rest are spread over numeric blocks, such as the 10000s for device settings, the 31000s for
 * process and buffer state, and 60100 to 60415 for message and byte counters and their per-second
 * rates.
 */
namespace com.prideren.omne.om
{
    /// <summary>
    /// Every value here lies between MNM_MIN_FIELD_ID and MNM_MAX_FIELD_ID. The constants are not
    /// listed in numeric order, so the next free number in a block has to be found by value, not by
    /// reading the last line of that block. Because these are const, their values are embedded in
    /// each referencing assembly when it is compiled. Changing a value therefore takes effect only
    /// after every such assembly is rebuilt.
    /// </summary>
    public class OMFieldIds
    {
        /// <summary>
        /// Together with MNM_MAX_FIELD_ID this bounds every identifier in the class. A check such
        /// as id &gt;= MNM_MIN_FIELD_ID &amp;&amp; id &lt;= MNM_MAX_FIELD_ID accepts 0 and 65535
        /// and rejects -1 and 65536.
        /// </summary>
        public const int MNM_MIN_FIELD_ID                           =        0;
        /// <summary>
        /// 65535 is 2^16 - 1, the largest value an unsigned 16-bit integer holds. Values above
        /// 32767 do not fit a signed 16-bit type: an unchecked cast of MNM_MESSAGES_RECEIVED
        /// (60100) to short gives 60100 - 65536 = -5436. These ids are therefore only kept intact
        /// in ushort, int or wider.
        /// </summary>
        public const int MNM_MAX_FIELD_ID                           =    65535;
        /// <summary>
        /// The reserved band is inclusive at both ends and spans 768 values, 32000 through 32767.
        /// Every constant from MNM_TRACE to MNM_RESPONSE below lies between 32725 and 32767, inside
        /// it. MNM_REQUEST and MNM_BUFFER_LOGICAL_MAX_LEN lie outside it.
        /// </summary>
        public const int MNM_RSVD_MNM_MIN                           =    32000;
        /// <summary>
        /// The upper end has the same value as MNM_RESPONSE. 32767 is also the largest positive
        /// signed 16-bit value, so every reserved id survives a cast to short unchanged.
        /// </summary>
        public const int MNM_RSVD_MNM_MAX                           =    32767;
        /// <summary>
        /// Shares the value 0 with MNM_MIN_FIELD_ID, so the two names cannot both appear as case
        /// labels in one switch; C# rejects duplicate case values at compile time.
        /// </summary>
        public const int MNM_REQUEST                                =        0;
        /// <summary>
        /// 31207 sits in the gap between MNM_ENCYCLOPEDIA_COUNT (31202) and
        /// MNM_INPUT_BUFFER_BYTES_BEHIND (31210). A new constant in the 31200 block has to skip it,
        /// as with any other value in this class.
        /// </summary>
        public const int MNM_BUFFER_LOGICAL_MAX_LEN                 =    31207;
        /// <summary>
        /// The reserved entries are listed out of numeric order (32725, 32733, 32726 and onward).
        /// Some numbers in the band, such as 32748, 32759 and 32763, are used by no constant here,
        /// so sort by value before choosing a new reserved id to avoid a collision.
        /// </summary>
        public const int MNM_TRACE                                  =    32725;
        public const int MNM_CAPABILITY                             =    32733;
        public const int MNM_ERROR_DEVICE                           =    32726;
        public const int MNM_DISCONNECTED_DEVICE                    =    32727;
        public const int MNM_TIMED_OUT_DEVICE                       =    32728;
        public const int MNM_REQUEST_DISPOSITION                    =    32729;
        public const int MNM_DIST_RESPONSE_CODES                    =    32730;
        public const int MNM_MSG_MARK                               =    32731;
        public const int MNM_MARK                                   =    32732;
        public const int MNM_PACK                                   =    32734;
        public const int MNM_REQUEST_NODE_INFO                      =    32746;
        public const int MNM_FINGERPRINT                            =    32747;
        public const int MNM_INFRASTRUCTURE_MSG                     =    32749;
        public const int MNM_NODE_PROCESS                           =    32750;
        public const int MNM_NEUTRINO                               =    32751;
        public const int MNM_TIMESTAMP                              =    32752;
        public const int MNM_REQUEST_TIME                           =    32753;
        public const int MNM_LINGER                                 =    32754;
        public const int MNM_SAMPLE_COUNT                           =    32755;
        public const int MNM_HOT_SPARE_GROUP                        =    32756;
        public const int MNM_HOP_COUNT                              =    32757;
        public const int MNM_REQUEST_KEY                            =    32758;
        public const int MNM_USER_MSG                               =    32760;
        public const int MNM_SYSTEM_MSG                             =    32761;
        public const int MNM_FIELD_LIST                             =    32762;
        public const int MNM_REQUEST_HANDLER_RESPONSE_CODE          =    32764;
        public const int MNM_RESPONSE_LANG                          =    32765;
        public const int MNM_RESPONSE_CODE                          =    32766;
        public const int MNM_RESPONSE                               =    32767;
        /// <summary>
        /// From here on the ids leave the reserved band. MNM_ADDRESS (10046) is the highest value
        /// of the block that starts at MNM_DEVICE_NAME (10000), yet it is listed before that block.
        /// </summary>
        public const int MNM_ADDRESS                                =    10046;
        /// <summary>
        /// The 20000 block is split across the class. MNM_HELP, MNM_TEXT, MNM_REQUEST_NAME and the
        /// two port ids are here, while MNM_REPORT_TYPE, MNM_MORE_DATA and MNM_HOST_ADDRESS appear
        /// further down.
        /// </summary>
        public const int MNM_HELP                                   =    20000;
        public const int MNM_TEXT                                   =    20008;
        public const int MNM_REQUEST_NAME                           =    20018;
        public const int MNM_LOCAL_PORT                             =    20029;
        /// <summary>
        /// MNM_PEER_PORT (20030) is a separate id from MNM_PEER_PEER_PORT (30107) and
        /// MNM_PEER_LOCAL_PORT (30106). Pick similarly named constants by exact name, not by
        /// wording.
        /// </summary>
        public const int MNM_PEER_PORT                              =    20030;
        public const int MNM_DEVICE_NAME                            =    10000;
        public const int MNM_DEVICE_TYPE                            =    10001;
        public const int MNM_DEVICE_AKA                             =    10002;
        public const int MNM_DEVICE_RELATED_NAME                    =    10003;
        public const int MNM_DEVICE_RECOVER_FREQUENCY               =    10004;
        public const int MNM_DEVICE_OPEN_ROUTINE_NAME               =    10005;
        public const int MNM_DEVICE_SERVICE_ROUTINE_NAME            =    10006;
        public const int MNM_IO_EXEC_QUANTUM                        =    10009;
        public const int MNM_TM_EXEC_FREQUENCY                      =    10012;
        public const int MNM_ENC_NAME                               =    10013;
        public const int MNM_LEX_REF                                =    10016;
        public const int MNM_PAGE_ROUTINE_NAME                      =    10017;
        public const int MNM_HELP_FMT                               =    10018;
        public const int MNM_PERMISSION_LEVEL                       =    10019;
        public const int MNM_TBL_NAME                               =    10020;
        public const int MNM_RULE                                   =    10025;
        public const int MNM_PHYSICAL_DEVICE_NAME                   =    10039;
        public const int MNM_IO_BLOCKING_MODE                       =    10044;
        public const int MNM_DOMAIN_NAME                            =    10045;
        public const int MNM_SYMBOL                                 =    10100;
        public const int MNM_EXCHANGE                               =    10101;
        public const int MNM_DEVICE_CATEGORY                        =    10122;
        public const int MNM_PROCESS_CATEGORY                       =    10123;
        public const int MNM_FINISH_OPEN_ROUTINE_NAME               =    10503;
        public const int MNM_START_CLOSE_ROUTINE_NAME               =    10504;
        public const int MNM_GROUP_NAME                             =    10609;
        public const int MNM_DATE                                   =    10615;
        public const int MNM_TIME                                   =    10616;
        /// <summary>
        /// The six data bar ids form one contiguous run, 19200 through 19205. MNM_DATA_BAR_SSBOE
        /// (19202) has no numeric link to MNM_SSBOE (50100).
        /// </summary>
        public const int MNM_DATA_BAR_TYPE                          =    19200;
        public const int MNM_DATA_BAR_TRADE_PRICE                   =    19201;
        public const int MNM_DATA_BAR_SSBOE                         =    19202;
        public const int MNM_DATA_BAR_USECS                         =    19203;
        public const int MNM_DATA_BAR_NUM_TRADES                    =    19204;
        public const int MNM_DATA_BAR_TRADE_VOLUME                  =    19205;
        public const int MNM_REPORT_TYPE                            =    20001;
        public const int MNM_MORE_DATA                              =    20031;
        /// <summary>
        /// A separate id from MNM_PEER_HOST_ADDRESS (30102), MNM_LOCAL_ADDRESS (31406) and
        /// MNM_ADDRESS (10046), though the names are alike.
        /// </summary>
        public const int MNM_HOST_ADDRESS                           =    20014;
        public const int MNM_OMNECHANNEL_NAME                       =    23000;
        public const int MNM_OMNESTREAMENGINE_NAME                  =    23001;
        public const int MNM_OMNECACHE_NAME                         =    23002;
        public const int MNM_GENERIC_PARAMETER                      =    24000;
        public const int MNM_BLOCK                                  =    24005;
        public const int MNM_BLOCK_TYPE                             =    24006;
        public const int MNM_OS_DOMAIN_NAME                         =    25007;
        public const int MNM_OS_HOST_NAME                           =    25008;
        public const int MNM_FILE_NAME                              =    30000;
        public const int MNM_APPLICATION_NAME                       =    30002;
        public const int MNM_UNIQUE_NAME                            =    30003;
        public const int MNM_ADMIN_NAME                             =    30006;
        /// <summary>
        /// Peer ids run contiguously from 30100 to 30110, eleven values. The next number after the
        /// run, 30111, is used by no constant here; MNM_OBJECT_KEY takes 30502.
        /// </summary>
        public const int MNM_PEER_UNIQUE_NAME                       =    30100;
        public const int MNM_PEER_HOST_NAME                         =    30101;
        public const int MNM_PEER_HOST_ADDRESS                      =    30102;
        public const int MNM_PEER_PROC_NAME                         =    30103;
        public const int MNM_PEER_LOCAL_ADDRESS                     =    30104;
        public const int MNM_PEER_PEER_ADDRESS                      =    30105;
        public const int MNM_PEER_LOCAL_PORT                        =    30106;
        public const int MNM_PEER_PEER_PORT                         =    30107;
        public const int MNM_PEER_PROCESS_ID                        =    30108;
        public const int MNM_PEER_START_TIME                        =    30109;
        public const int MNM_PEER_DEVICE_PRIVATE_NAME               =    30110;
        public const int MNM_OBJECT_KEY                             =    30502;
        public const int MNM_PROCESS_NAME                           =    31001;
        public const int MNM_PROCESS_ID                             =    31002;
        public const int MNM_USER                                   =    31003;
        public const int MNM_HOSTNAME                               =    31004;
        public const int MNM_ENVIRONMENT_VARIABLE                   =    31100;
        public const int MNM_ENVIRONMENT_VALUE                      =    31101;
        /// <summary>
        /// Listed after the 31100 environment pair, but numerically it continues the 31001 to 31004
        /// run; every value from 31001 through 31013 is used.
        /// </summary>
        public const int MNM_LOGGER_HOSTNAME                        =    31005;
        public const int MNM_LOG_PRIORITY                           =    31006;
        public const int MNM_LOG_MSG_SECS_SINCE_BOE                 =    31007;
        public const int MNM_LOG_MSG_GMT_CCYYMMDD                   =    31008;
        public const int MNM_LOG_MSG_GMT_HHMMSS                     =    31009;
        public const int MNM_LOG_METER_FREQUENCY                    =    31010;
        public const int MNM_LOG_METER_GMT_CCYYMMDD                 =    31011;
        public const int MNM_LOG_METER_GMT_HHMMSS                   =    31012;
        public const int MNM_LOG_MSG_GMT                            =    31013;
        public const int MNM_PARENT_PROCESS_ID                      =    31200;
        public const int MNM_DEVICE_COUNT                           =    31201;
        public const int MNM_ENCYCLOPEDIA_COUNT                     =    31202;
        public const int MNM_PROCESS_START_DATE                     =    31203;
        public const int MNM_PROCESS_START_TIME                     =    31204;
        /// <summary>
        /// 31210 to 31213 and 31220 to 31227 are contiguous runs, and no constant here uses 31214
        /// to 31219.
        /// </summary>
        public const int MNM_INPUT_BUFFER_BYTES_BEHIND              =    31210;
        public const int MNM_OUTPUT_BUFFER_BYTES_BEHIND             =    31211;
        public const int MNM_INPUT_BUFFER_PHYSICAL_LEN              =    31212;
        public const int MNM_OUTPUT_BUFFER_PHYSICAL_LEN             =    31213;
        public const int MNM_CONNECT_DATE                           =    31220;
        public const int MNM_CONNECT_TIME                           =    31221;
        public const int MNM_RESET_TIME_SECS_SINCE_BOE              =    31222;
        public const int MNM_RESET_TIME_GMT_DATE                    =    31223;
        public const int MNM_RESET_TIME_GMT_TIME                    =    31224;
        public const int MNM_READ_TIME                              =    31225;
        public const int MNM_WRITE_TIME                             =    31226;
        public const int MNM_SECONDS_ELAPSED_SINCE_LAST_RESET       =    31227;
        /// <summary>
        /// The state, I/O, SAF, meter and counter groups each start on a round hundred (31300,
        /// 31400, 31500, 31600, 31700) and count upward by one.
        /// </summary>
        public const int MNM_TIMER_STATE                            =    31300;
        public const int MNM_DEVICE_STATE                           =    31301;
        public const int MNM_QUEUE_STATE                            =    31302;
        public const int MNM_EXTERNAL_STATE                         =    31303;
        public const int MNM_IO_TYPE                                =    31400;
        public const int MNM_INPUT_STATE                            =    31401;
        public const int MNM_OUTPUT_STATE                           =    31402;
        public const int MNM_RECOVERY_INPUT_STATE                   =    31403;
        public const int MNM_RECOVERY_OUTPUT_STATE                  =    31404;
        /// <summary>
        /// MNM_PEER_ADDRESS and MNM_LOCAL_ADDRESS sit in the 31400 group. They are distinct from
        /// MNM_PEER_PEER_ADDRESS (30105) and MNM_PEER_LOCAL_ADDRESS (30104).
        /// </summary>
        public const int MNM_PEER_ADDRESS                           =    31405;
        public const int MNM_LOCAL_ADDRESS                          =    31406;
        public const int MNM_SAF_INPUT_MANAGER                      =    31500;
        public const int MNM_SAF_OUTPUT_MANAGER                     =    31501;
        public const int MNM_SERVICE_ROUTINE_METER                  =    31600;
        public const int MNM_UNSERVICE_ROUTINE_METER                =    31601;
        public const int MNM_EXEC_QUANTUM_METER                     =    31602;
        public const int MNM_NO_DATA_METER                          =    31603;
        public const int MNM_TIMER_COUNT_METER                      =    31604;
        public const int MNM_FLUSHES                                =    31700;
        public const int MNM_BYTES_READ                             =    31701;
        public const int MNM_LOGICAL_READS                          =    31702;
        public const int MNM_PHYSICAL_READS                         =    31703;
        public const int MNM_BYTES_WRITTEN                          =    31704;
        public const int MNM_LOGICAL_WRITES                         =    31705;
        public const int MNM_PHYSICAL_WRITES                        =    31706;
        public const int MNM_SUBMITS                                =    31707;
        /// <summary>
        /// 31802, 31808 and 31809 are the only values in the 31800 group; the numbers between them
        /// are free.
        /// </summary>
        public const int MNM_OMNEVERSE_VERSION                      =    31802;
        public const int MNM_COMPONENT_NAME                         =    31808;
        public const int MNM_COMPONENT_VERSION                      =    31809;
        public const int MNM_CALLBACK                               =    42000;
        public const int MNM_PACKAGE                                =    42001;
        public const int MNM_IS_FULLY_QUALIFIED                     =    42002;
        public const int MNM_INTERFACE_ADDRESS                      =    44108;
        /// <summary>
        /// 46000 to 46003 form one contiguous run.
        /// </summary>
        public const int MNM_EXPIRY_YEAR                            =    46000;
        public const int MNM_EXPIRY_MONTH                           =    46001;
        public const int MNM_EXPIRY_DATE                            =    46002;
        public const int MNM_CONTINUE_FLAG                          =    46003;
        /// <summary>
        /// MNM_SECONDS_SINCE_BOE and MNM_SSBOE share 50100, so a field written under one name is
        /// the same id as the other. The pair cannot both be case labels in one switch. MNM_USECS
        /// follows at 50101.
        /// </summary>
        public const int MNM_SECONDS_SINCE_BOE                      =    50100;
        public const int MNM_SSBOE                                  =    50100;
        public const int MNM_USECS                                  =    50101;
        /// <summary>
        /// These four ids have gaps: 53005, then 53063, 53065 and 53066. No constant here uses
        /// 53064.
        /// </summary>
        public const int MNM_INDEX_FIELD                            =    53005;
        public const int MNM_VALUE                                  =    53063;
        public const int MNM_DATA_TYPE                              =    53065;
        public const int MNM_TAG                                    =    53066;
        /// <summary>
        /// Received counters occupy 60100 to 60122, and every value is used except 60116.
        /// MNM_IMPLICIT_REQUESTS_SENT (60122) sits in this received run, while its per-second rate
        /// sits in the sent-rate run at 60415.
        /// </summary>
        public const int MNM_MESSAGES_RECEIVED                      =    60100;
        public const int MNM_RESPONSES_RECEIVED                     =    60101;
        public const int MNM_GOOD_RESPONSES_RECEIVED                =    60102;
        public const int MNM_BAD_RESPONSES_RECEIVED                 =    60103;
        public const int MNM_REQUESTS_RECEIVED                      =    60104;
        public const int MNM_GOOD_REQUESTS_RECEIVED                 =    60105;
        public const int MNM_BAD_REQUESTS_RECEIVED                  =    60106;
        public const int MNM_IMPLICIT_REQUESTS_RECEIVED             =    60107;
        public const int MNM_DATA_MESSAGES_RECEIVED                 =    60108;
        public const int MNM_ACKS_RECEIVED                          =    60109;
        public const int MNM_RESPONSES_LOCAL                        =    60110;
        public const int MNM_QUIET_MODE_RESPONSES                   =    60111;
        public const int MNM_QUIET_MODE_MESSAGES                    =    60112;
        public const int MNM_BUFFERS_RECEIVED                       =    60113;
        public const int MNM_BYTES_RECEIVED                         =    60114;
        public const int MNM_DATA_MESSAGES_FORWARDED                =    60115;
        public const int MNM_GOOD_BUFFERS_RECEIVED                  =    60117;
        public const int MNM_BAD_BUFFERS_RECEIVED                   =    60118;
        public const int MNM_EMPTY_MESSAGES_RECEIVED                =    60119;
        public const int MNM_MESSAGES_CONSUMED                      =    60120;
        public const int MNM_BYTES_CONSUMED                         =    60121;
        public const int MNM_IMPLICIT_REQUESTS_SENT                 =    60122;
        /// <summary>
        /// A per-second id equals its counter plus 100 only from 60100 to 60114, as
        /// MNM_BYTES_RECEIVED 60114 pairs with 60214. After that the offset drops to 98:
        /// MNM_GOOD_BUFFERS_RECEIVED 60117 pairs with 60215. MNM_DATA_MESSAGES_FORWARDED (60115),
        /// MNM_MESSAGES_CONSUMED and MNM_BYTES_CONSUMED have no rate here, so look up rate ids by
        /// name rather than computing them.
        /// </summary>
        public const int MNM_MESSAGES_RECEIVED_PER_SEC              =    60200;
        public const int MNM_RESPONSES_RECEIVED_PER_SEC             =    60201;
        public const int MNM_GOOD_RESPONSES_RECEIVED_PER_SEC        =    60202;
        public const int MNM_BAD_RESPONSES_RECEIVED_PER_SEC         =    60203;
        public const int MNM_REQUESTS_RECEIVED_PER_SEC              =    60204;
        public const int MNM_GOOD_REQUESTS_RECEIVED_PER_SEC         =    60205;
        public const int MNM_BAD_REQUESTS_RECEIVED_PER_SEC          =    60206;
        public const int MNM_IMPLICIT_REQUESTS_RECEIVED_PER_SEC     =    60207;
        public const int MNM_DATA_MESSAGES_RECEIVED_PER_SEC         =    60208;
        public const int MNM_ACKS_RECEIVED_PER_SEC                  =    60209;
        public const int MNM_RESPONSES_LOCAL_PER_SEC                =    60210;
        public const int MNM_QUIET_MODE_RESPONSES_PER_SEC           =    60211;
        public const int MNM_QUIET_MODE_MESSAGES_PER_SEC            =    60212;
        public const int MNM_BUFFERS_RECEIVED_PER_SEC               =    60213;
        public const int MNM_BYTES_RECEIVED_PER_SEC                 =    60214;
        public const int MNM_GOOD_BUFFERS_RECEIVED_PER_SEC          =    60215;
        public const int MNM_BAD_BUFFERS_RECEIVED_PER_SEC           =    60216;
        public const int MNM_EMPTY_MESSAGES_RECEIVED_PER_SEC        =    60217;
        /// <summary>
        /// Sent-side counters run 60300 to 60316 with no gaps. MNM_KEY_MESSAGES_RECEIVED, its good
        /// and bad counts and MNM_MESSAGES_IGNORED are placed in this run, so the ranges do not
        /// split cleanly into received and sent.
        /// </summary>
        public const int MNM_BUFFERS_SENT                           =    60300;
        public const int MNM_MESSAGES_SENT                          =    60301;
        public const int MNM_KEY_MESSAGES_RECEIVED                  =    60302;
        public const int MNM_GOOD_KEY_MESSAGES_RECEIVED             =    60303;
        public const int MNM_BAD_KEY_MESSAGES_RECEIVED              =    60304;
        public const int MNM_MESSAGES_IGNORED                       =    60305;
        /// <summary>
        /// MNM_MESSAGES_PER_BUFFER and MNM_MESSAGES_SENT_PER_BUFFER (60306, 60307) have no matching
        /// id in the 60400 run.
        /// </summary>
        public const int MNM_MESSAGES_PER_BUFFER                    =    60306;
        public const int MNM_MESSAGES_SENT_PER_BUFFER               =    60307;
        public const int MNM_RESPONSES_SENT                         =    60308;
        public const int MNM_GOOD_RESPONSES_SENT                    =    60309;
        public const int MNM_BAD_RESPONSES_SENT                     =    60310;
        public const int MNM_REQUESTS_SENT                          =    60311;
        public const int MNM_GOOD_REQUESTS_SENT                     =    60312;
        public const int MNM_BAD_REQUESTS_SENT                      =    60313;
        public const int MNM_BYTES_SENT                             =    60314;
        public const int MNM_EMPTY_MESSAGES_SENT                    =    60315;
        public const int MNM_DATA_MESSAGES_SENT                     =    60316;
        /// <summary>
        /// Counters 60300 to 60305 map to these rate ids by adding 100 (60400 to 60405). Counters
        /// 60308 to 60316 map by adding 98 (60406 to 60414). For example, MNM_BYTES_SENT 60314 maps
        /// to MNM_BYTES_SENT_PER_SEC 60412.
        /// </summary>
        public const int MNM_BUFFERS_SENT_PER_SEC                   =    60400;
        public const int MNM_MESSAGES_SENT_PER_SEC                  =    60401;
        public const int MNM_KEY_MESSAGES_RECEIVED_PER_SEC          =    60402;
        public const int MNM_GOOD_KEY_MESSAGES_RECEIVED_PER_SEC     =    60403;
        public const int MNM_BAD_KEY_MESSAGES_RECEIVED_PER_SEC      =    60404;
        public const int MNM_MESSAGES_IGNORED_PER_SEC               =    60405;
        public const int MNM_RESPONSES_SENT_PER_SEC                 =    60406;
        public const int MNM_GOOD_RESPONSES_SENT_PER_SEC            =    60407;
        public const int MNM_BAD_RESPONSES_SENT_PER_SEC             =    60408;
        public const int MNM_REQUESTS_SENT_PER_SEC                  =    60409;
        public const int MNM_GOOD_REQUESTS_SENT_PER_SEC             =    60410;
        public const int MNM_BAD_REQUESTS_SENT_PER_SEC              =    60411;
        public const int MNM_BYTES_SENT_PER_SEC                     =    60412;
        public const int MNM_EMPTY_MESSAGES_SENT_PER_SEC            =    60413;
        public const int MNM_DATA_MESSAGES_SENT_PER_SEC             =    60414;
        /// <summary>
        /// Apart from MNM_MAX_FIELD_ID, 60415 is the highest value here, and it pairs with
        /// MNM_IMPLICIT_REQUESTS_SENT (60122). No constant uses 60416 through 65534.
        /// </summary>
        public const int MNM_IMPLICIT_REQUESTS_SENT_PER_SEC         =    60415;
    }
}
