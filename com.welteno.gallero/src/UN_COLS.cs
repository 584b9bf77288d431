using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// The binary contracts board's underlying columns added to an older saved layout: the same
    /// market record slots the new layout's columns hold (EXP).
    /// </summary>
    public enum UN_COLS
    {
        PREV_DAY_VOLUME = EXP.PREVDAYVOL,
        VOL_BOUGHT = EXP.TOTTODYBUY,
        VOL_SOLD = EXP.TOTTODYSEL,
        SETTLEMENT_PRICE = EXP.SETTPRC,
        SYMBOL = EXP.USYM,
        EXCHANGE = EXP.EXCH,
        PRODUCT = EXP.PRODUCT,
        DESCRIPTION = EXP.UNDDESC,
        EXPIRY = EXP.MATDATE,
        EXPIRATION_DATE = EXP.EXPDATE,
        EXPIRATION_HHMMSS = EXP.EXPTIME
    }
}
