using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// Equity option strategies: the strategy board for spreads of equity options, saved and
    /// launched as its own window kind.
    /// </summary>
    [Serializable]
    public class EquityStrategies : StrategyBoard
    {
        public EquityStrategies() : base()
        {
        }

        public EquityStrategies(bool bAttached) : base(bAttached)
        {
        }

        public EquityStrategies(string sAccKey, bool bAttached) : base(sAccKey, bAttached)
        {
        }

        public EquityStrategies(SvWindowData oSvData) : base(oSvData)
        {
        }

        public EquityStrategies(SvWindowData oSvData, bool? bAttached, string sSaveKey = null) : base(oSvData, bAttached, sSaveKey)
        {
        }

        public override string GetWindowName()
        {
            return "Equity Option Strategies";
        }
    }
}
