/*
 * Works out which risk algorithm the current account uses and, from that algorithm, the selected
 * admin tab and a few form flags, sets which cells of the account grid's first header row can be
 * edited, which stay visible and which are greyed out. GetRiskAlgorithm maps the account's
 * RiskMode text to a RiskAlgorithm value. ApplyAccountPrivilege reads PRI_oAlgorithm, which must
 * already be set before it runs. It first makes every cell editable and visible, then locks and
 * hides cells through SetReadOnly, and finally resizes the form through SetPreferredWidth.
 * ApplyAccountPrevilegeTrader applies a fixed, tab-driven rule set instead, and PRI_bALEnabled
 * locks the auto-liquidate time cell in both. Every method catches its own exceptions, logs them
 * through addToLog and returns a fallback value or nothing.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using Xceed.Grid;
using Xceed.Utils.Data;
using System.Windows.Forms;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class EditRiskParam : SavableForm, com.prideren.omne.ose.RqCb, ISavable, IUpdateSettings, IPopulateProduct, INotification
    {
        #region Private

        /// <summary>
        /// Returns the risk algorithm of the account keyed by PRI_sAccKey and hands back its
        /// AccountRecord through oAcc. Any path that cannot work out the mode returns MaxLoss: an
        /// account missing from the store, unknown mode text or a thrown exception. A caller
        /// therefore cannot tell a real MaxLoss account from a failed lookup by the return value
        /// alone.
        /// </summary>
        private RiskAlgorithm GetRiskAlgorithm(out AccountRecord oAcc)
        {
            // Assigning the out parameter first means it is set on every path, the catch path
            // included, where it stays null unless Contains has already filled it.
            oAcc = null;

            try
            {
                // When the key is not in the store, the method stops here with MaxLoss, and oAcc
                // holds whatever Contains wrote to it.
                if (AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAcc) == false) return RiskAlgorithm.MaxLoss;
            
                // The switch on a string matches exactly and is case sensitive, so "span" or "Max
                // loss " fall to the default branch. A null mode matches no case and also lands in
                // default.
                switch (oAcc.Get((int)AccountField.RiskMode))
                {
                    case "SPAN":
                        return RiskAlgorithm.SPAN;

                    case "SMAC":
                        // SMAC splits into two values depending on the EnableQuantityLimits field,
                        // compared without regard to case. "Enabled" or "ENABLED" give
                        // SMACQtyLimits, while null, empty or any other text gives plain SMAC.
                        if(string.Compare(oAcc.Get((int)AccountField.EnableQuantityLimits), "enabled", true) == 0)
                            return RiskAlgorithm.SMACQtyLimits;
                        return RiskAlgorithm.SMAC;                        

                    case "Max Loss":
                        return RiskAlgorithm.MaxLoss;

                    case "Minimum Account Balance":
                        return RiskAlgorithm.AccountBalance;

                    case "Maximum Net Open Value":
                        return RiskAlgorithm.NetOpenValue;

                    case "Maximum Available Margin":
                        return RiskAlgorithm.AvailableMargin;

                    case "Allow All":
                        return RiskAlgorithm.AllowAll;

                    case "Allow All - FX":
                        return RiskAlgorithm.AllowAllFX;

                    case "Allow All - Equities":
                        return RiskAlgorithm.AllowAllEquity;

                    case "Quantity Limits":
                        return RiskAlgorithm.QuantityLimits;

                    case "Pattern Day Trader":
                        return RiskAlgorithm.PatternDayTrader;

                    case "Margin and Quantity Limits":
                        return RiskAlgorithm.MarginAndQuantityLimits;

                    // Unrecognised mode text is treated the same as Max Loss, which is also the
                    // most restrictive editing layout in ApplyAccountPrivilege.
                    default:
                        return RiskAlgorithm.MaxLoss;
                }                    
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the MaxLoss fallback keeps the form
                // usable.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return RiskAlgorithm.MaxLoss;
            }
        }

        /// <summary>
        /// Tells whether a grid column name is one of the nine auto-liquidation columns. The match
        /// is exact and case sensitive. Callers use it to leave the back colour of these cells
        /// alone when they reset or grey out other cells. "Set Auto Liquidate Criteria" is not in
        /// this list, so it is treated as an ordinary field here.
        /// </summary>
        private bool IsAutoLiqField(string sFieldName)
        {
            try
            {
                switch (sFieldName)
                {
                    case "Auto Liquidate":
                    case "Auto Liquidate Criteria":
                    case "Auto Liquidate Threshold":
                    case "Auto Liquidate Max Min Account Balance":
                    case "Ignore Open P&L When Trailing":
                    case "Auto Liquidate Time (HH:mm:ss)":
                    case "Liquidate Only On Auto Liquidate":
                    case "Lock On Auto Liquidate":
                    case "Disable On Auto Liquidate Flag":                        
                        // All nine names share one branch, so adding a new auto-liquidate column
                        // here changes colour handling in ApplyAccountPrivilege, SetReadOnly and
                        // UnsetReadOnly together.
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Tells whether a column counts as a user-editable risk field for the tab now selected in
        /// PRI_oTbParams. Some answers depend on that tab. For example, "No Trading From
        /// (HH:mm:ss)" gives false on the IB admin tab and true on any other tab, while "Disable On
        /// Auto Liquidate Flag" gives true only on the FCM admin tab. Names not listed give false.
        /// </summary>
        private bool IsUserRiskField(string sFieldName)
        {
            try
            {
                switch (sFieldName)
                {
                    case "Pattern Day Trader Instant Buying Power Update":
                    case "Ignore Product Qty Limits":
                        // These two flags count only on the FCM admin tab, the same rule that
                        // ApplyAccountPrevilegeTrader uses for "Disable On Auto Liquidate Flag".
                        if (PRI_oTbParams.SelectedTab != PRI_oTbpFCMAdmin)
                            return false;
                        return true;

                    case "No Trading From (HH:mm:ss)":
                    case "No Trading To (HH:mm:ss)":
                        // The trading-window fields are blocked only on the IB admin tab, so any
                        // other tab, the FCM one included, allows them.
                        if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
                            return false;
                        return true;

                    case "Disable On Auto Liquidate Flag":
                        if (PRI_oTbParams.SelectedTab != PRI_oTbpFCMAdmin)
                            return false;
                        return true;

                    // "Disable On Auto Liquidate Flag" is handled above with its tab rule, so only
                    // the other eight auto-liquidate names are accepted on every tab.
                    case "Auto Liquidate":
                    case "Auto Liquidate Criteria":
                    case "Auto Liquidate Threshold":
                    case "Auto Liquidate Max Min Account Balance":
                    case "Ignore Open P&L When Trailing":
                    case "Auto Liquidate Time (HH:mm:ss)":
                    case "Liquidate Only On Auto Liquidate":
                    case "Lock On Auto Liquidate":
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Applies the restricted layout to a header row, the first header row of PRI_oGdAccount by
        /// default. bDisableAll locks even the fields that would otherwise stay editable.
        /// bHideDisabled also hides the columns of locked cells. Only the trading-window fields,
        /// the FCM-only flag and the auto-liquidate group can become editable here, and every other
        /// field is locked.
        /// </summary>
        private void ApplyAccountPrevilegeTrader(CellRow oRow = null, bool bDisableAll = false, bool bHideDisabled = false)
        {
            try
            {
                // An explicit row wins. Without one, the first header row is used if the grid has
                // one, and a header row that is not a CellRow yields null and ends the method.
                if (oRow == null && PRI_oGdAccount.HeaderRows.Count > 0)
                    oRow = PRI_oGdAccount.HeaderRows[0] as CellRow;
                if (oRow == null)
                    return;

                // Index 0 is skipped, so the first cell keeps whatever editability and visibility
                // it already had.
                for (int i = 1; i < oRow.Cells.Count; i++)
                {
                    Xceed.Grid.Cell oCell = oRow.Cells[i];
                    switch (oCell.FieldName)
                    {
                        case "Disable On Auto Liquidate Flag":
                            // Off the FCM admin tab this flag is always locked, whatever
                            // bDisableAll says. On that tab it is locked only when bDisableAll is
                            // set.
                            if (PRI_oTbParams.SelectedTab != PRI_oTbpFCMAdmin)
                            {
                                oCell.ReadOnly = true;
                                if (bHideDisabled)
                                    oCell.ParentColumn.Visible = false;
                            }
                            else if (bDisableAll)
                            {
                                oCell.ReadOnly = true;
                                if (bHideDisabled)
                                    oCell.ParentColumn.Visible = false;
                            }
                            else
                            {
                                oCell.ReadOnly = false;
                                // An editable cell always has its column shown again, undoing any
                                // earlier hiding from a call with bHideDisabled.
                                oCell.ParentColumn.Visible = true;
                            }
                            break;

                        case "No Trading From (HH:mm:ss)":
                        case "No Trading To (HH:mm:ss)":
                            // On the IB admin tab the trading window is locked and its colour is
                            // reset, unlike the FCM-only flag above, whose colour is left
                            // unchanged.
                            if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
                            {
                                oCell.ReadOnly = true;
                                oCell.ResetBackColor();
                                if (bHideDisabled)
                                    oCell.ParentColumn.Visible = false;
                            }
                            else if (bDisableAll)
                            {
                                oCell.ReadOnly = true;
                                oCell.ResetBackColor();
                                if (bHideDisabled)
                                    oCell.ParentColumn.Visible = false;
                            }
                            else
                            {
                                oCell.ReadOnly = false;
                                oCell.ParentColumn.Visible = true;
                            }
                            break;

                        case "Set Auto Liquidate Criteria":                            
                            // The cell for this column is not changed itself. Each time the column
                            // is met, CheckALValue runs instead.
                            CheckALValue();
                            break;

                        case "Auto Liquidate":
                        case "Auto Liquidate Criteria":
                        case "Auto Liquidate Threshold":
                        case "Auto Liquidate Max Min Account Balance":
                        case "Ignore Open P&L When Trailing":
                        case "Auto Liquidate Time (HH:mm:ss)":
                        case "Liquidate Only On Auto Liquidate":
                        case "Lock On Auto Liquidate":
                            // With bDisableAll, auto-liquidate cells are locked but their columns
                            // are never hidden, even when bHideDisabled is true. Their back colour
                            // is also left unchanged.
                            if (bDisableAll)
                            {
                                oCell.ReadOnly = true;
                            }
                            else
                            {
                                oCell.ReadOnly = false;
                                oCell.ParentColumn.Visible = true;
                            }
                            break;

                        // Any field not named above is locked with its colour reset. For example,
                        // with bHideDisabled=false a "Loss Limit" column stays visible but
                        // read-only.
                        default:
                            oCell.ResetBackColor();
                            oCell.ReadOnly = true;
                            if (bHideDisabled)
                                oCell.ParentColumn.Visible = false;
                            break;
                    }
                }

                // This runs after the loop, so it overrides the editable state the loop just gave
                // the time cell. Because SetReadOnly hides non-Product, non-Account columns, the
                // time column is hidden whenever auto-liquidate is off.
                if (PRI_bALEnabled == false)
                    SetReadOnly(oRow.Cells["Auto Liquidate Time (HH:mm:ss)"]);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Lays out the full, non-trader editing state of the account header row for the algorithm
        /// in PRI_oAlgorithm. It resets all cells, locks the auto-liquidate time cell if needed,
        /// and then applies one of two styles. MaxLoss/AccountBalance and PatternDayTrader lock a
        /// named list of fields and leave the rest editable. The other handled algorithms keep a
        /// named list editable and lock everything else. Each lock goes through SetReadOnly, so
        /// locked columns other than Product and Account are also hidden.
        /// </summary>
        private void ApplyAccountPrivilege()
        {
            try
            {
                CellRow oRow = null;
                bool bAccLoss = false;
                bool bMinBal = false;

                if (PRI_oGdAccount.HeaderRows.Count > 0)
                    oRow = PRI_oGdAccount.HeaderRows[0] as CellRow;

                // The two "Use …" toggles are read before any cell is reset, compared without
                // regard to case against "Enabled". They later decide whether "Loss Limit" and
                // "Min Account Balance" stay editable.
                if (string.Compare(oRow.Cells["Use Account Loss Limit"].Value as string, "Enabled", true) == 0)
                    bAccLoss = true;

                if (string.Compare(oRow.Cells["Use Min Account Balance"].Value as string, "Enabled", true) == 0)
                    bMinBal = true;

                if (oRow == null)
                    return;

                // Starting every cell from index 1 as editable and visible lets the method run
                // again after the algorithm changes without cells staying locked or hidden from an
                // earlier layout. Auto-liquidate cells keep their back colour, and all other cells
                // get the default colour back.
                for (int i = 1; i < oRow.Cells.Count; i++)
                {
                    Xceed.Grid.Cell oCell = oRow.Cells[i];
                    oCell.ReadOnly = false;
                    oCell.ParentColumn.Visible = true;
                    if (IsAutoLiqField(oCell.FieldName) == false)
                        oCell.ResetBackColor();
                }

                // Done before the algorithm switch. None of the switch branches unlock cells, so
                // the time cell stays locked and hidden whatever algorithm is in effect.
                if (PRI_bALEnabled == false)
                    SetReadOnly(oRow.Cells["Auto Liquidate Time (HH:mm:ss)"]);

                switch (PRI_oAlgorithm)
                {
                    // Both limit-style algorithms lock the same fixed list: net open value, buying
                    // power, pattern-day-trader, margin-rate and overnight-margin fields, and the
                    // three "Use …" toggles. Any field not listed, such as quantity limits, keeps
                    // the editable state from the reset loop.
                    case RiskAlgorithm.MaxLoss:
                    case RiskAlgorithm.AccountBalance:
                        SetReadOnly(oRow.Cells["Net Open Value Limit"]);

                        SetReadOnly(oRow.Cells["Min Margin Balance"]);
                        SetReadOnly(oRow.Cells["Buying Power Multiplier"]);                        
                        SetReadOnly(oRow.Cells["Pattern Day Trader Threshold"]);
                        SetReadOnly(oRow.Cells["Buy Long Factor"]);
                        SetReadOnly(oRow.Cells["Sell Short Factor"]);

                        SetReadOnly(oRow.Cells["Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Default Commission"]);
                        SetReadOnly(oRow.Cells["Min Margin Rate"]);
                        SetReadOnly(oRow.Cells["Min Spread Margin"]);
                        SetReadOnly(oRow.Cells["Spread Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Account Option Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Min Option Margin"]);
                        SetReadOnly(oRow.Cells["Overnight Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Overnight Option Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Overnight Spread Margin Percentage"]);


                        SetReadOnly(oRow.Cells["Use Min Account Balance"]);
                        SetReadOnly(oRow.Cells["Use Account Loss Limit"]);
                        SetReadOnly(oRow.Cells["Use Product Loss Limit"]);
                        break;

                    // Pattern Day Trader locks the same margin and toggle fields, but also locks
                    // "Cumulative Position Limit" and "Total Exposure". It leaves "Buying Power
                    // Multiplier", "Pattern Day Trader Threshold" and the long/short factors
                    // editable.
                    case RiskAlgorithm.PatternDayTrader:
                        SetReadOnly(oRow.Cells["Net Open Value Limit"]);

                        SetReadOnly(oRow.Cells["Min Margin Balance"]);

                        SetReadOnly(oRow.Cells["Cumulative Position Limit"]);
                        SetReadOnly(oRow.Cells["Total Exposure"]);

                        SetReadOnly(oRow.Cells["Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Default Commission"]);
                        SetReadOnly(oRow.Cells["Min Margin Rate"]);
                        SetReadOnly(oRow.Cells["Min Spread Margin"]);
                        SetReadOnly(oRow.Cells["Spread Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Account Option Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Min Option Margin"]);
                        SetReadOnly(oRow.Cells["Overnight Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Overnight Option Margin Percentage"]);
                        SetReadOnly(oRow.Cells["Overnight Spread Margin Percentage"]);


                        SetReadOnly(oRow.Cells["Use Min Account Balance"]);
                        SetReadOnly(oRow.Cells["Use Account Loss Limit"]);
                        SetReadOnly(oRow.Cells["Use Product Loss Limit"]);
                        break;

                    // From here on each branch keeps a named set of columns editable and passes
                    // every other cell to SetReadOnly. Net Open Value keeps only its limit, the
                    // auto-liquidate group, the trading window and the two flags.
                    case RiskAlgorithm.NetOpenValue:
                        for (int i = 1; i < oRow.Cells.Count; i++)
                        {
                            Xceed.Grid.Cell oCell = oRow.Cells[i];
                            switch (oCell.FieldName)
                            {
                                case "Net Open Value Limit":
                                case "Auto Liquidate":
                                case "Auto Liquidate Criteria":
                                case "Set Auto Liquidate Criteria":
                                case "Auto Liquidate Threshold":
                                case "Auto Liquidate Max Min Account Balance":
                                case "Disable On Auto Liquidate Flag":
                                case "Ignore Open P&L When Trailing":
                                case "Auto Liquidate Time (HH:mm:ss)":
                                case "Liquidate Only On Auto Liquidate":
                                case "Lock On Auto Liquidate":
                                case "No Trading From (HH:mm:ss)":
                                case "No Trading To (HH:mm:ss)":
                                case "Pattern Day Trader Instant Buying Power Update":
                                case "Ignore Product Qty Limits":
                                    break;
                                default:
                                    SetReadOnly(oCell);
                                    break;
                            }
                        }
                        break;
                    // Available Margin keeps "Min Margin Balance", the three toggles and the
                    // shared auto-liquidate, trading-window and flag fields. The two limit values
                    // depend on their toggles. For example, "Use Account Loss Limit" = "enabled"
                    // keeps "Loss Limit" editable, while "Disabled" or an empty value locks and
                    // hides it.
                    case RiskAlgorithm.AvailableMargin:
                        for (int i = 1; i < oRow.Cells.Count; i++)
                        {
                            Xceed.Grid.Cell oCell = oRow.Cells[i];
                            switch (oCell.FieldName)
                            {
                                case "Min Margin Balance":
                                case "Auto Liquidate":
                                case "Auto Liquidate Criteria":
                                case "Set Auto Liquidate Criteria":
                                case "Auto Liquidate Threshold":
                                case "Auto Liquidate Max Min Account Balance":
                                case "Disable On Auto Liquidate Flag":
                                case "Ignore Open P&L When Trailing":
                                case "Auto Liquidate Time (HH:mm:ss)":
                                case "Liquidate Only On Auto Liquidate":
                                case "Lock On Auto Liquidate":
                                case "No Trading From (HH:mm:ss)":
                                case "No Trading To (HH:mm:ss)":
                                case "Use Min Account Balance":
                                case "Use Account Loss Limit":
                                case "Use Product Loss Limit":
                                case "Pattern Day Trader Instant Buying Power Update":
                                case "Ignore Product Qty Limits":
                                    break;
                                case "Loss Limit":
                                    if (bAccLoss == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                case "Min Account Balance":
                                    if (bMinBal == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                default:
                                    SetReadOnly(oCell);
                                    break;
                            }
                        }
                        break;
                    // SMAC with quantity limits is the widest whitelist. It keeps all margin-rate
                    // and overnight-margin fields as well as buy/sell limits, max order quantity,
                    // cumulative position and total exposure, with the same toggle-driven handling
                    // of the two limit values.
                    case RiskAlgorithm.SMACQtyLimits:
                        for (int i = 1; i < oRow.Cells.Count; i++)
                        {
                            Xceed.Grid.Cell oCell = oRow.Cells[i];
                            switch (oCell.FieldName)
                            {
                                case "Min Margin Balance":
                                case "Margin Percentage":
                                case "Default Commission":
                                case "Min Margin Rate":
                                case "Min Spread Margin":
                                case "Spread Margin Percentage":
                                case "Account Option Margin Percentage":
                                case "Min Option Margin":
                                case "Overnight Margin Percentage":
                                case "Overnight Option Margin Percentage":
                                case "Overnight Spread Margin Percentage":
                                case "Auto Liquidate":
                                case "Auto Liquidate Criteria":
                                case "Set Auto Liquidate Criteria":
                                case "Auto Liquidate Threshold":
                                case "Auto Liquidate Max Min Account Balance":
                                case "Disable On Auto Liquidate Flag":
                                case "Ignore Open P&L When Trailing":
                                case "Auto Liquidate Time (HH:mm:ss)":
                                case "Liquidate Only On Auto Liquidate":
                                case "Lock On Auto Liquidate":
                                case "No Trading From (HH:mm:ss)":
                                case "No Trading To (HH:mm:ss)":
                                case "Buy Limit":
                                case "Sell Limit":
                                case "Max Order Qty":
                                case "Cumulative Position Limit":
                                case "Total Exposure":
                                case "Use Min Account Balance":
                                case "Use Account Loss Limit":
                                case "Use Product Loss Limit":
                                case "Pattern Day Trader Instant Buying Power Update":
                                case "Ignore Product Qty Limits":
                                    break;
                                case "Loss Limit":
                                    if (bAccLoss == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                case "Min Account Balance":
                                    if (bMinBal == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                default:
                                    SetReadOnly(oCell);
                                    break;
                            }
                        }
                        break;
                    // SPAN and plain SMAC keep the margin-rate fields but, unlike SMACQtyLimits,
                    // lock the quantity fields (buy/sell limit, max order quantity, position and
                    // exposure).
                    case RiskAlgorithm.SPAN:
                    case RiskAlgorithm.SMAC:
                        for (int i = 1; i < oRow.Cells.Count; i++)
                        {
                            Xceed.Grid.Cell oCell = oRow.Cells[i];
                            switch (oCell.FieldName)
                            {
                                case "Min Margin Balance":
                                case "Margin Percentage":
                                case "Default Commission":
                                case "Min Margin Rate":
                                case "Min Spread Margin":
                                case "Spread Margin Percentage":
                                case "Account Option Margin Percentage":
                                case "Min Option Margin":
                                case "Overnight Margin Percentage":
                                case "Overnight Option Margin Percentage":
                                case "Overnight Spread Margin Percentage":
                                case "Auto Liquidate":
                                case "Auto Liquidate Criteria":
                                case "Set Auto Liquidate Criteria":
                                case "Auto Liquidate Threshold":
                                case "Auto Liquidate Max Min Account Balance":
                                case "Disable On Auto Liquidate Flag":
                                case "Ignore Open P&L When Trailing":
                                case "Auto Liquidate Time (HH:mm:ss)":
                                case "Liquidate Only On Auto Liquidate":
                                case "Lock On Auto Liquidate":
                                case "No Trading From (HH:mm:ss)":
                                case "No Trading To (HH:mm:ss)":
                                case "Use Min Account Balance":
                                case "Use Account Loss Limit":
                                case "Use Product Loss Limit":
                                case "Pattern Day Trader Instant Buying Power Update":
                                case "Ignore Product Qty Limits":
                                    break;
                                case "Loss Limit":
                                    if (bAccLoss == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                case "Min Account Balance":
                                    if (bMinBal == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                default:
                                    SetReadOnly(oCell);
                                    break;
                            }
                        }
                        break;
                    // Quantity Limits is the reverse of SPAN/SMAC. It keeps the quantity fields
                    // and locks every margin-rate field, "Min Margin Balance" included.
                    case RiskAlgorithm.QuantityLimits:
                        for (int i = 1; i < oRow.Cells.Count; i++)
                        {
                            Xceed.Grid.Cell oCell = oRow.Cells[i];
                            switch (oCell.FieldName)
                            {
                                case "Buy Limit":
                                case "Sell Limit":
                                case "Max Order Qty":
                                case "Cumulative Position Limit":
                                case "Total Exposure":
                                case "Auto Liquidate":
                                case "Auto Liquidate Criteria":
                                case "Set Auto Liquidate Criteria":
                                case "Auto Liquidate Threshold":
                                case "Auto Liquidate Max Min Account Balance":
                                case "Disable On Auto Liquidate Flag":
                                case "Ignore Open P&L When Trailing":
                                case "Auto Liquidate Time (HH:mm:ss)":
                                case "Liquidate Only On Auto Liquidate":
                                case "Lock On Auto Liquidate":
                                case "No Trading From (HH:mm:ss)":
                                case "No Trading To (HH:mm:ss)":
                                case "Use Min Account Balance":
                                case "Use Account Loss Limit":
                                case "Use Product Loss Limit":
                                case "Pattern Day Trader Instant Buying Power Update":
                                case "Ignore Product Qty Limits":
                                    break;
                                case "Loss Limit":
                                    if (bAccLoss == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                case "Min Account Balance":
                                    if (bMinBal == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                default:
                                    SetReadOnly(oCell);
                                    break;
                            }
                        }
                        break;
                    // Margin and Quantity Limits keeps "Min Margin Balance" with the quantity
                    // fields but locks the percentage and rate margin fields, which
                    // SetMarginRateAsReadOnly can later unlock one by one for this algorithm.
                    case RiskAlgorithm.MarginAndQuantityLimits:
                        for (int i = 1; i < oRow.Cells.Count; i++)
                        {
                            Xceed.Grid.Cell oCell = oRow.Cells[i];
                            switch (oCell.FieldName)
                            {
                                case "Min Margin Balance":
                                case "Buy Limit":
                                case "Sell Limit":
                                case "Max Order Qty":
                                case "Cumulative Position Limit":
                                case "Total Exposure":
                                case "Auto Liquidate":
                                case "Auto Liquidate Criteria":
                                case "Set Auto Liquidate Criteria":
                                case "Auto Liquidate Threshold":
                                case "Auto Liquidate Max Min Account Balance":
                                case "Disable On Auto Liquidate Flag":
                                case "Ignore Open P&L When Trailing":
                                case "Auto Liquidate Time (HH:mm:ss)":
                                case "Liquidate Only On Auto Liquidate":
                                case "Lock On Auto Liquidate":
                                case "No Trading From (HH:mm:ss)":
                                case "No Trading To (HH:mm:ss)":
                                case "Use Min Account Balance":
                                case "Use Account Loss Limit":
                                case "Use Product Loss Limit":
                                case "Pattern Day Trader Instant Buying Power Update":
                                case "Ignore Product Qty Limits":
                                    break;
                                case "Loss Limit":
                                    if (bAccLoss == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                case "Min Account Balance":
                                    if (bMinBal == true)
                                        break;
                                    SetReadOnly(oCell);
                                    break;
                                default:
                                    SetReadOnly(oCell);
                                    break;
                            }
                        }
                        break;
                    // The Allow All variants keep only the auto-liquidate group, the trading
                    // window and the two flags. Every limit, margin and toggle field is locked and
                    // hidden, and the two limit values are not subject to the toggles here.
                    case RiskAlgorithm.AllowAll:
                    case RiskAlgorithm.AllowAllFX:
                        for (int i = 1; i < oRow.Cells.Count; i++)
                        {
                            Xceed.Grid.Cell oCell = oRow.Cells[i];
                            switch (oCell.FieldName)
                            {
                                case "Auto Liquidate":
                                case "Auto Liquidate Criteria":
                                case "Set Auto Liquidate Criteria":
                                case "Auto Liquidate Threshold":
                                case "Auto Liquidate Max Min Account Balance":
                                case "Disable On Auto Liquidate Flag":
                                case "Ignore Open P&L When Trailing":
                                case "Auto Liquidate Time (HH:mm:ss)":
                                case "Liquidate Only On Auto Liquidate":
                                case "Lock On Auto Liquidate":
                                case "No Trading From (HH:mm:ss)":
                                case "No Trading To (HH:mm:ss)":
                                case "Pattern Day Trader Instant Buying Power Update":
                                case "Ignore Product Qty Limits":
                                    break;
                                default:
                                    SetReadOnly(oCell);
                                    break;
                            }
                        }
                        break;
                    // The equity variant keeps the same set as Allow All plus "Buying Power
                    // Multiplier" and the long and short factors.
                    case RiskAlgorithm.AllowAllEquity:
                        for (int i = 1; i < oRow.Cells.Count; i++)
                        {
                            Xceed.Grid.Cell oCell = oRow.Cells[i];
                            switch (oCell.FieldName)
                            {
                                case "Buying Power Multiplier":
                                case "Buy Long Factor":
                                case "Sell Short Factor":
                                case "Auto Liquidate":
                                case "Auto Liquidate Criteria":
                                case "Set Auto Liquidate Criteria":
                                case "Auto Liquidate Threshold":
                                case "Auto Liquidate Max Min Account Balance":
                                case "Disable On Auto Liquidate Flag":
                                case "Ignore Open P&L When Trailing":
                                case "Auto Liquidate Time (HH:mm:ss)":
                                case "Liquidate Only On Auto Liquidate":
                                case "Lock On Auto Liquidate":
                                case "No Trading From (HH:mm:ss)":
                                case "No Trading To (HH:mm:ss)":
                                case "Pattern Day Trader Instant Buying Power Update":
                                case "Ignore Product Qty Limits":
                                    break;
                                default:
                                    SetReadOnly(oCell);
                                    break;
                            }
                        }
                        break;
                }

                // Must come after the visibility changes above, because the form width is computed
                // from the columns that are still visible.
                SetPreferredWidth();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Widens the form once to fit the visible columns of the wider of the account and product
        /// grids, capped at 80% of the screen width. The height is left unchanged. Both grids must
        /// be parented. The method does nothing when PRI_bIsSvSDataExists is set or after one
        /// earlier sizing has run.
        /// </summary>
        private void SetPreferredWidth()
        {
            try
            {
                if (PRI_oGdAccount.Parent == null || PRI_oGdProduct.Parent == null)
                    return;

                // Each total starts at the left offset of the grid's parent, so the margin to the
                // left of the grid is counted in the width.
                int iWidth = PRI_oGdAccount.Parent.Left;
                int iProductWidth = PRI_oGdProduct.Parent.Left;

                if (PRI_bIsSvSDataExists || PRI_bPreferredWidth)
                    return;

                // The flag is set before the columns are summed, so a later call returns early
                // even if this one fails part way through.
                PRI_bPreferredWidth = true;

                for (int i = 0; i < PRI_oGdAccount.Columns.Count; i++)
                {
                    if (PRI_oGdAccount.Columns[i].Visible)
                        iWidth += PRI_oGdAccount.Columns[i].Width;
                }

                for (int i = 0; i < PRI_oGdProduct.Columns.Count; i++)
                {
                    if (PRI_oGdProduct.Columns[i].Visible)
                        iProductWidth += PRI_oGdProduct.Columns[i].Width;
                }

                // Only the larger of the two totals is used. For example, an account total of 900
                // and a product total of 1100 give 1100.
                if (iProductWidth > iWidth)
                    iWidth = iProductWidth;

                // The account grid's row selector pane and a fixed 8 pixels are added on top of
                // the column widths, whichever grid was wider.
                iWidth += PRI_oGdAccount.RowSelectorPane.Width + 8;

                System.Windows.Forms.Screen oScreen = Screen.FromControl(this);

                if (oScreen != null)
                {
                    // The cap is 80% of the full screen bounds. For example, on a 1920-pixel
                    // screen a computed 1700 becomes (int)1536.0 = 1536, while 1400 is kept.
                    if (iWidth > oScreen.Bounds.Width * 0.8)
                        iWidth = (int)(oScreen.Bounds.Width * 0.8);
                }                

                // Only the client width changes. The form is then centred again so the larger
                // window stays on screen.
                ClientSize = new Size(iWidth, ClientSize.Height);
                CenterToScreen();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Locks a cell, greys it and hides its column, with exceptions. A "Product" cell is locked
        /// only when its row has a Tag, and it is never greyed or hidden. An "Account" cell is
        /// locked and greyed but stays visible. Auto-liquidate cells are locked and hidden but keep
        /// their current back colour.
        /// </summary>
        private void SetReadOnly(Xceed.Grid.Cell oCell)
        {
            try
            {
                // Only non-Product cells set this flag, so a Product cell never gets the inactive
                // colour, whatever PRI_bTrader is.
                bool bColorChange = false;

                if (oCell.FieldName == "Product")
                {
                    if (oCell.ParentRow.Tag != null)
                        oCell.ReadOnly = true;
                }
                else
                {
                    oCell.ReadOnly = true;
                    bColorChange = true;
                }

                // Auto-liquidate fields skip the inactive colour, matching the reset loops, which
                // also leave their colour alone.
                if (IsAutoLiqField(oCell.FieldName) == false)
                {
                    if (PRI_bTrader == false || oCell.FieldName != "Product")
                    {
                        if (bColorChange)
                            oCell.BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    }
                }

                // Hiding is what removes locked fields from view in ApplyAccountPrivilege. Product
                // and Account stay visible so the row can still be identified.
                if (oCell.FieldName != "Product" && oCell.FieldName != "Account")
                    oCell.ParentColumn.Visible = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Undoes SetReadOnly for non-traders by making the cell editable and showing its column
        /// again. For traders (PRI_bTrader true) it returns at once and leaves the cell as it was.
        /// Auto-liquidate cells keep their current back colour, and all others get the default
        /// colour back.
        /// </summary>
        private void UnsetReadOnly(Xceed.Grid.Cell oCell)
        {
            try
            {
                if (PRI_bTrader)
                    return;

                oCell.ReadOnly = false;
                oCell.ParentColumn.Visible = true;

                if (IsAutoLiqField(oCell.FieldName) == false)
                    oCell.ResetBackColor();                
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Toggles a single margin-rate cell, but only under the Available Margin or Margin and
        /// Quantity Limits algorithms. Under any other algorithm the cell is left exactly as it is.
        /// </summary>
        private void SetMarginRateAsReadOnly(Xceed.Grid.Cell oCell, bool bReadOnly)
        {
            try
            {
                if (PRI_oAlgorithm == RiskAlgorithm.AvailableMargin || PRI_oAlgorithm == RiskAlgorithm.MarginAndQuantityLimits)
                {
                    // Locking here greys the cell but, unlike SetReadOnly, leaves its column
                    // visible.
                    if (bReadOnly)
                    {
                        oCell.ReadOnly = true;
                        oCell.BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    }
                    else if (!PRI_bTrader && PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
                    {
                        oCell.ReadOnly = false;
                        oCell.ParentColumn.Visible = true;
                        oCell.ResetBackColor();
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion
    }
}
