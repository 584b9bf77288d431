namespace com.welteno.gallero
{
    /// <summary>
    /// Columns of a row of omneconfig.tbl (one row per system and gateway). Columns 0, 1, 17, 18
    /// and 19 are also named in OmneConnDetails (SYSTEM, DEFAULT_SYSTEM, GATEWAY, the aggregation
    /// flag and DEFAULT_GATEWAY).
    /// </summary>
    public enum ServerFieldIndex
    {
        SYSTEM = 0,
        DEFAULT_SYSTEM = 1,
        MML_DOMAIN_NAME = 2,
        MML_DMN_SRVR_ADDR = 3,
        MML_LIC_SRVR_ADDR = 4,
        MML_LOC_BROK_ADDR = 5,
        MML_LOGGER_ADDR = 6,
        MML_LOG_TYPE = 7,
        MML_DV_OPEN_TIMEOUT = 8,
        ADMIN_CLIENT = 9,
        CONNECTPOINTORDERS = 10,
        CONNECTPOINTMARKETDATA = 11,
        CONNECTPOINTRMS = 12,
        CONNECTPOINTHISTORY = 13,
        CONNECTPOINTINDICATOR = 14,
        CONNECTPOINTREP = 15,
        CERT_NAME = 16,
        GATEWAY = 17,
        AGGREGATION = 18,
        DEFAULT_GATEWAY = 19,
        CONNECTPOINTMARKETDATA_ALT = 20,
        SYSTEM_DISPLAY_NAME = 21,
        GATEWAY_DISPLAY_NAME = 22
    }
}
