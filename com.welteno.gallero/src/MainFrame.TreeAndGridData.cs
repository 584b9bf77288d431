/*
 * Builds and searches the exchange, product and contract trees used to pick symbols, filters them
 * by exchange entitlement, and copies grid and window settings into indexable save objects.
 * PopulateProduct builds one shared tree from the product store into PRI_oTreeNode and then sets
 * PRI_bTreeNode. After that, GetProductNodes and CheckAndAddTree hand out clones of it or of its
 * exchange branches, so callers can prune their copy without touching the original.
 * PopulateContract instead adds one market record to a tree the caller owns, creating any missing
 * exchange and product levels on the way. GetSvGridData, GetSvColumnData and GetSortedColumns fill
 * SvGridData and SvColumnData slots from a grid, and GetSvWindowData does the same for a form.
 * Most methods catch any exception, log it through AppMain.PUB_oCommonFuns.addToLog and return a
 * neutral value such as -1, null, false, zero or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Grid.Editors;

using om = com.prideren.omne;
using System.Configuration.Install;
using System.Security.Principal;



namespace com.welteno.gallero
{
    public partial class MainFrame : KeyForm, om.ose.RqCb
    {
        #region main.css.vb

        public void doPopulateContract(string sToken)
        {
            try
            {
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Adds a contract node for the market record keyed by sToken to a three-level tree
        /// (exchange, then product, then contract) under oNode. It returns true only when a node
        /// was actually added. It returns false when the token is not in the market store, a needed
        /// field is empty, the contract label already exists, or an exception is logged. Every node
        /// it creates, including exchange and product nodes made on the way, gets sToken as its
        /// Tag.
        /// </summary>
        public static Boolean PopulateContract(ref TreeNode oNode, String sToken)
        {
            try
            {
                String sExchange, sProduct, sContract, sText;
                int iExch, iPro;
                TreeNode oTemp;
                MarketRecord oMarket;

                // Because oNode is passed by ref, a caller that passes null receives this new
                // "Exchange" root back and can keep it for later calls.
                if (oNode == null)
                    oNode = new TreeNode("Exchange");

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarket))
                    return false;

                sExchange = oMarket.Get(0);
                sProduct = oMarket.Get(27);
                sContract = oMarket.Get(1);
                // The leaf label joins the contract field and a description field with " - ". For
                // example, contract "X1" with description "Alpha" gives "X1 - Alpha". The
                // duplicate check below compares these full labels, not the contract code alone.
                sText = sContract + " - " + oMarket.Get(32);

                // Any empty exchange, product or contract field stops the method before a node is
                // created, so no half-built branch is left in the tree.
                if (sExchange.Length == 0 || sProduct.Length == 0 || sContract.Length == 0)
                    return false;
                else if ((iExch = iExchangeExists(oNode, sExchange)) == -1)
                {
                    // When the exchange is new, the whole branch is built in one pass. The index
                    // returned by each Add is used to reach the node just added, so the product
                    // lands under the new exchange and the contract under the new product.
                    oTemp = new TreeNode(sExchange);
                    oTemp.Tag = sToken;
                    iExch = oNode.Nodes.Add(oTemp);
                    oTemp = new TreeNode(sProduct);
                    oTemp.Tag = sToken;
                    iPro = oNode.Nodes[iExch].Nodes.Add(oTemp);
                    oTemp = new TreeNode(sText);
                    oTemp.Tag = sToken;
                    oNode.Nodes[iExch].Nodes[iPro].Nodes.Add(oTemp);

                    return true;
                }
                else if ((iPro = iProductExists(oNode, iExch, sProduct)) == -1)
                {
                    // The exchange exists but this product does not, so the product node is
                    // created under the found exchange and the contract goes beneath it.
                    oTemp = new TreeNode(sProduct);
                    oTemp.Tag = sToken;
                    iPro = oNode.Nodes[iExch].Nodes.Add(oTemp);
                    oTemp = new TreeNode(sText);
                    oTemp.Tag = sToken;
                    oNode.Nodes[iExch].Nodes[iPro].Nodes.Add(oTemp);

                    return true;
                }
                else if (iContractExists(oNode, iExch, iPro, sText) == -1)
                {
                    // Both levels exist, so only the contract is added, and only when no sibling
                    // has the same label.
                    oTemp = new TreeNode(sText);
                    oTemp.Tag = sToken;
                    oNode.Nodes[iExch].Nodes[iPro].Nodes.Add(oTemp);

                    return true;
                }

                // Reached when the exchange, product and contract label are all already present.
                // Nothing is added.
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Builds the shared product tree from every key in the product store, after sorting the
        /// keys with the default string comparer. The root is labelled "Exchange" and has one child
        /// per exchange. Each exchange's first child, "All Products", holds the product labels.
        /// Popular products also get a bold clone placed directly under their exchange. The method
        /// finishes by setting PRI_bTreeNode and posting MarketDataStore.OnAllProductLoaded.
        /// </summary>
        public void PopulateProduct()
        {
            try
            {
                String sExchange, sProduct, sText;
                int iExch;
                TreeNodeEx oTemp;
                ProductRecord oProduct;

                String[] sKeys = AppMain.PUB_oProductStore.GetKeys();
                Array.Sort<string>(sKeys);

                TreeNodeEx oNodeTemp;
                // With no keys, the method returns before touching PRI_oTreeNode or PRI_bTreeNode,
                // so any earlier tree and flag stay as they were.
                if (sKeys.Length > 0)
                {
                    oNodeTemp = new TreeNodeEx("Exchange");
                    // The field points at the root before it is filled, so it refers to a partly
                    // built tree while the loop runs.
                    PRI_oTreeNode = oNodeTemp;
                }
                else
                    return;


                for (int i = 0; i < sKeys.Length; i++)
                {
                    // A key that the store no longer holds ends the whole build (return, not
                    // continue). PRI_bTreeNode is then left unset and the loaded callback is never
                    // posted.
                    if (!AppMain.PUB_oProductStore.Contains(sKeys[i], out oProduct))
                        return;

                    sExchange = oProduct.Get(0);
                    sProduct = oProduct.Get(1);
                    // The label is the product field, " - ", and a description field. For example,
                    // "P1" and "Beta" give "P1 - Beta".
                    sText = sProduct + " - " + oProduct.Get(2);

                    // The first product seen for an exchange creates the exchange node and its
                    // "All Products" child. Because that child is added first it sits at index 0,
                    // and later code relies on this through Nodes[0].
                    if ((iExch = iTextExists(oNodeTemp, sExchange)) == -1)
                    {
                        oTemp = new TreeNodeEx(sExchange);
                        oTemp.Tag = sKeys[i];
                        iExch = oNodeTemp.Nodes.Add(oTemp);
                        oTemp = new TreeNodeEx("All Products");
                        oTemp.Tag = sKeys[i];
                        oNodeTemp.Nodes[iExch].Nodes.Add(oTemp);
                        oTemp = new TreeNodeEx(sText);
                        oTemp.Tag = sKeys[i];
                        // Nodes[0] is the "All Products" node created just above.
                        oNodeTemp.Nodes[iExch].Nodes[0].Nodes.Add(oTemp);
                    }
                    else
                    {
                        if (iTextExists(oNodeTemp.Nodes[iExch].Nodes[0], sProduct) == -1)
                        {
                            oTemp = new TreeNodeEx(sText);
                            oTemp.Tag = sKeys[i];
                            oNodeTemp.Nodes[iExch].Nodes[0].Nodes.Add(oTemp);
                            // A popular product is cloned and given a bold font based on the
                            // form's font. The clone is added straight under the exchange, beside
                            // "All Products", so it appears in two places.
                            if (oProduct.Popular)
                            {
                                oTemp = (TreeNodeEx)oTemp.Clone();
                                oTemp.Popular = true;
                                oTemp.NodeFont = new Font(this.Font, FontStyle.Bold);
                                oNodeTemp.Nodes[iExch].Nodes.Add(oTemp);
                            }
                        }
                    }
                }
                // IsProductsLoaded reports this flag. It is set only when the loop above
                // completes.
                PRI_bTreeNode = true;
                // BeginInvoke queues the callback on the main frame's UI thread and returns at
                // once, so the callback runs after this method has finished.
                AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(MarketDataStore.OnAllProductLoaded));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// True once PopulateProduct has walked every product key. It stays false if the build
        /// stopped early or never ran.
        /// </summary>
        public Boolean IsProductsLoaded()
        {
            return PRI_bTreeNode;
        }

        /// <summary>
        /// Returns a deep clone of the shared tree, so callers such as ValidateTree can remove
        /// nodes from it without changing PRI_oTreeNode. Returns null before the tree has been
        /// built.
        /// </summary>
        public TreeNode GetProductNodes()
        {
            if (PRI_oTreeNode != null)
                return PRI_oTreeNode.Clone() as TreeNode;
            return null;
        }

        /// <summary>
        /// Selects and then focuses the main frame. It does nothing when AppMain.PUB_oMainFrame has
        /// not been set.
        /// </summary>
        public static void SetFocus1()
        {
            try
            {
                if (AppMain.PUB_oMainFrame != null)
                {
                    AppMain.PUB_oMainFrame.Select();
                    AppMain.PUB_oMainFrame.Focus();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns the index of the first direct child whose Text equals sText exactly, using a
        /// case-sensitive string ==, or -1 when none matches. GetNodeCount(false) counts direct
        /// children only, so deeper levels are never searched.
        /// </summary>
        private static int iTextExists(TreeNode oParent, String sText)
        {
            try
            {
                for(int i = 0; i < oParent.GetNodeCount(false); i++)
                {
                    if (oParent.Nodes[i].Text == sText)
                        return i;
                }

                return -1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return -1;
            }
        }

        /// <summary>
        /// Returns the index of the first top-level child whose text matches sExchange, or -1.
        /// PopulateContract uses this index to address the exchange branch.
        /// </summary>
        private static int iExchangeExists(TreeNode oNode, String sExchange)
        {
            try
            {
                for (int i = 0; i < oNode.Nodes.Count; i++)
                {
                    if (oNode.Nodes[i].Text == sExchange)
                        return i;
                }

                return -1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return -1;
            }
        }

        /// <summary>
        /// Searches the children of the exchange at index iParent for an exact product label. An
        /// out-of-range iParent throws, is logged, and gives -1.
        /// </summary>
        private static int iProductExists(TreeNode oNode, int iParent, String sProduct)
        {
            try
            {
                for (int i = 0; i < oNode.Nodes[iParent].Nodes.Count; i++)
                {
                    if (oNode.Nodes[iParent].Nodes[i].Text == sProduct)
                        return i;
                }

                return -1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return -1;
            }
        }

        /// <summary>
        /// Searches the contract level under exchange iGParent and product iParent for the full
        /// "contract - description" label. It returns -1 when the label is absent or when either
        /// index is invalid.
        /// </summary>
        private static int iContractExists(TreeNode oNode, int iGParent, int iParent, String sContract)
        {
            try
            {
                for (int i = 0; i < oNode.Nodes[iGParent].Nodes[iParent].Nodes.Count; i++)
                {
                    if (oNode.Nodes[iGParent].Nodes[iParent].Nodes[i].Text == sContract)
                        return i;
                }

                return -1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return -1;
            }
        }
        #endregion


        #region frmmain.ocs.vb
        /// <summary>
        /// Removes every top-level child whose text fails EntitlementInfo.ValidateExchange with
        /// special validation on. Only the first level is checked: products and contracts under an
        /// allowed exchange stay as they are.
        /// </summary>
        public static void ValidateTree(TreeNode opNode)
        {
            try
            {
                for (int i = 0; i < opNode.Nodes.Count; i++)
                {
                    if (!EntitlementInfo.ValidateExchange(opNode.Nodes[i].Text, true))
                    {
                        opNode.Nodes[i].Remove();
                        // Remove shifts the later siblings down one slot, so the index is stepped
                        // back to test the node that moved into slot i. For example, with children
                        // A, B and C, removing A moves B to slot 0. Without the decrement, B would
                        // be skipped.
                        i--;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns the index of the first direct child of opNode whose text equals sExchange, or -1
        /// when there is none or opNode is null.
        /// </summary>
        public static int CheckTree(TreeNode opNode, String sExchange)
        {
            try
            {
                for (int i = 0; i < opNode.Nodes.Count; i++)
                {
                    if (opNode.Nodes[i].Text == sExchange)
                    {
                        return i;
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return -1;
            }
        }

        /// <summary>
        /// Copies an exchange branch from the shared product tree into opNode, but only when opNode
        /// has no child with that text yet. Calling it twice for the same exchange therefore adds
        /// one branch. Nothing is added when the shared tree lacks the exchange. If PRI_oTreeNode
        /// is still null, the error is logged and nothing is added.
        /// </summary>
        public void CheckAndAddTree(TreeNode opNode, String sExchange)
        {
            try
            {
                if (CheckTree(opNode, sExchange) == -1)
                {
                    int iLoc = CheckTree(this.PRI_oTreeNode, sExchange);
                    if (iLoc != -1)
                        opNode.Nodes.Add((TreeNode)this.PRI_oTreeNode.Nodes[iLoc].Clone());
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns, in the input order, the exchanges that pass EntitlementInfo.ValidateExchange.
        /// For example, ["A", "B", "C"] with only B refused gives ["A", "C"]. Duplicates are kept.
        /// On any exception, such as a null list, it logs and returns an empty array rather than
        /// null.
        /// </summary>
        public static String[] ValidateExchangeList(String[] sList, Boolean bSpecialValidate)
        {
            try
            {
                List<String> oList = new List<String>();
                for (int i = 0; i < sList.Length; i++)
                {
                    if (EntitlementInfo.ValidateExchange(sList[i], bSpecialValidate))
                        oList.Add(sList[i]);
                }

                string[] sExch = new String[oList.Count];
                oList.CopyTo(sExch);
                return sExch;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return new string[] { };
            }
        }

        /// <summary>
        /// Same filter as the array overload, applied to a List. The caller's list is left
        /// unchanged, and the result is a new array.
        /// </summary>
        public static String[] ValidateExchangeList(List<String> oList, Boolean bSpecialValidate)
        {
            try
            {
                List<String> oLstTemp = new List<String>();
                for (int i = 0; i < oList.Count; i++)
                {
                    if (EntitlementInfo.ValidateExchange(oList[i], bSpecialValidate))
                        oLstTemp.Add(oList[i]);
                }

                string[] sExch = new String[oLstTemp.Count];
                oLstTemp.CopyTo(sExch);
                return sExch;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return new string[] { }; ;
            }
        }

        /// <summary>
        /// Returns the Tag of the selected node only when that node is at depth 3, as counted by
        /// NodeLevel with the root at 0. That is root, exchange, product level, then leaf. Every
        /// rejected case shows a message box and returns null, so callers only need to test for
        /// null.
        /// </summary>
        public static object ExtractTreeTag(TreeView oTv)
        {
            try
            {
                if (oTv.SelectedNode == null)
                {
                    AppMain.pMessage("Select a symbol");
                    return null;
                }

                if (MainFrame.NodeLevel(oTv.SelectedNode) != 3)
                {
                    AppMain.pMessage("Select a symbol");
                    return null;
                }

                if (oTv.SelectedNode.Tag == null)
                {
                    AppMain.pMessage("Key is null");
                    return null;
                }

                return oTv.SelectedNode.Tag;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }
        #endregion

        #region frmmain.cs.vb
        /// <summary>
        /// Parses with double.TryParse, which uses the current culture's number format. Null, empty
        /// or unparsable text all yield 0, so a result of 0 cannot tell bad input from a real zero.
        /// For example, "abc" gives 0.
        /// </summary>
        public static double GetParsedDouble(string sValue)
        {
            try
            {
                if (String.IsNullOrEmpty(sValue))
                    return 0;
                double dValue;
                if (double.TryParse(sValue, out dValue))
                {
                    return dValue;
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Same rules as GetParsedDouble, but for decimal. Its catch returns 0 without logging.
        /// </summary>
        public static decimal GetParsedDecimal(string sValue)
        {
            try
            {
                if (String.IsNullOrEmpty(sValue))
                    return (decimal)0;
                decimal dcValue;
                if (decimal.TryParse(sValue, out dcValue))
                {
                    return dcValue;
                }
                else
                    return (decimal)0;
            }
            catch
            {
                return (decimal)0;
            }
        }
        #endregion

        #region frmmain.ocs.vb

        /// <summary>
        /// Builds one SvColumnData per column, in the column list's order, holding layout, sort and
        /// formatting values. Enum values such as alignment and sort direction are stored as ints.
        /// The comparer slot normally holds the comparer's full type name, or null. On any
        /// exception the partly filled array is discarded and null is returned.
        /// </summary>
        public static SvColumnData[] GetSvColumnData(Xceed.Grid.Collections.ColumnList oCols)
        {
            try
            {
                SvColumnData[] oSvData = new SvColumnData[oCols.Count];

                for (int i = 0; i < oCols.Count; i++)
                {
                    oSvData[i] = new SvColumnData();
                    oSvData[i][SvColumnDataPos.FieldName] = oCols[i].FieldName;
                    oSvData[i][SvColumnDataPos.Title] = oCols[i].Title;
                    oSvData[i][SvColumnDataPos.Width] = oCols[i].Width;
                    oSvData[i][SvColumnDataPos.VisibleIndex] = oCols[i].VisibleIndex;
                    oSvData[i][SvColumnDataPos.Visible] = oCols[i].Visible;
                    oSvData[i][SvColumnDataPos.HorAlignment] = (Int32)oCols[i].HorizontalAlignment;
                    oSvData[i][SvColumnDataPos.Tag] = oCols[i].Tag;
                    oSvData[i][SvColumnDataPos.SortDirection] = (int)oCols[i].SortDirection;
                    oSvData[i][SvColumnDataPos.Sortable] = oCols[i].CanBeSorted;
                    // A DoubleValue column with no comparer gets a new CompareDecimalPNLNew object
                    // in this slot instead of a type name. Code reading the slot must therefore
                    // handle either a string or a comparer object.
                    if (oCols[i].DataComparer == null && oCols[i].DataType == typeof(DoubleValue))
                    {
                        oSvData[i][SvColumnDataPos.DataComparer] = new CompareDecimalPNLNew();
                    }
                    else
                    {
                        oSvData[i][SvColumnDataPos.DataComparer] = oCols[i].DataComparer != null ? oCols[i].DataComparer.GetType().FullName : null;
                    }

                    // Only ColumnEx columns carry these extra settings. For plain columns the
                    // slots stay unset.
                    if (oCols[i] is ColumnEx)
                    {
                        ColumnEx oData = (ColumnEx)oCols[i];
                        oSvData[i][SvColumnDataPos.DefaultVisibility] = oData.DefaultVisibility;
                        oSvData[i][SvColumnDataPos.DoNotShow] = oData.DoNotShow;
                        oSvData[i][SvColumnDataPos.ImageColumn] = oData.ImageColumn;
                        oSvData[i][SvColumnDataPos.DisplayTitle] = oData.DisplayTitle;
                        oSvData[i][SvColumnDataPos.UserDefined] = oData.UserDefined;
                        // Colors and font are saved only when the column belongs to a grid, and
                        // only when they were set on the column itself. Inherited grid styling
                        // leaves these slots empty.
                        if (oData.ParentGrid != null)
                        {
                            if (oData.ForeColorUserDefined)
                                oSvData[i][SvColumnDataPos.ForeColor] = oData.ForeColor;
                            if (oData.BackColorUserDefined)
                                oSvData[i][SvColumnDataPos.BackColor] = oData.BackColor;
                            if (!oData.IsFontAmbient)
                                oSvData[i][SvColumnDataPos.Font] = oData.Font;
                        }
                    }
                }

                return oSvData;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Refreshes only the ColumnEx-specific slots of an array that already exists, leaving
        /// field name, width, sort and the other slots untouched. Entry i must match column i. If
        /// the array is shorter than the column list, the first missing entry throws, the error is
        /// logged, and the remaining columns are not updated.
        /// </summary>
        public static void SvUpdateColumnExData(Xceed.Grid.Collections.ColumnList oCols, SvColumnData[] oSvData)
        {
            try
            {
                for (int i = 0; i < oCols.Count; i++)
                {
                    if (oCols[i] is ColumnEx)
                    {
                        ColumnEx oData = (ColumnEx)oCols[i];

                        oSvData[i][SvColumnDataPos.DefaultVisibility] = oData.DefaultVisibility;
                        oSvData[i][SvColumnDataPos.DoNotShow] = oData.DoNotShow;
                        oSvData[i][SvColumnDataPos.ImageColumn] = oData.ImageColumn;
                        oSvData[i][SvColumnDataPos.DisplayTitle] = oData.DisplayTitle;
                        oSvData[i][SvColumnDataPos.UserDefined] = oData.UserDefined;
                        if (oData.ParentGrid != null)
                        {
                            if (oData.ForeColorUserDefined)
                                oSvData[i][SvColumnDataPos.ForeColor] = oData.ForeColor;
                            if (oData.BackColorUserDefined)
                                oSvData[i][SvColumnDataPos.BackColor] = oData.BackColor;
                            if (!oData.IsFontAmbient)
                                oSvData[i][SvColumnDataPos.Font] = oData.Font;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Gathers a whole-grid snapshot: columns, font, colors, grid-line settings, data
        /// attachment, scroll position, header height and sort order. If GetSvColumnData or
        /// GetSortedColumns fails, its null is stored in the slot and the snapshot is still
        /// returned.
        /// </summary>
        public static SvGridData GetSvGridData(GridEx oGrid)
        {
            try
            {
                SvGridData oSvData = new SvGridData();
                oSvData[SvGridDataPos.Columns] = GetSvColumnData(oGrid.Columns);
                oSvData[SvGridDataPos.Font] = oGrid.Font;
                oSvData[SvGridDataPos.ForeColor] = oGrid.ForeColor;
                oSvData[SvGridDataPos.BackColor] = oGrid.BackColor;
                oSvData[SvGridDataPos.HzLine] = oGrid.HzLine;
                oSvData[SvGridDataPos.VtLine] = oGrid.VtLine;
                oSvData[SvGridDataPos.HzFreq] = oGrid.HzFreq;
                oSvData[SvGridDataPos.VtFreq] = oGrid.VtFreq;
                oSvData[SvGridDataPos.HzColor] = oGrid.HzColor;
                oSvData[SvGridDataPos.VtColor] = oGrid.VtColor;
                oSvData[SvGridDataPos.AttachToData] = oGrid.AttachToData;
                oSvData[SvGridDataPos.ScrollPos] = oGrid.GetScrollPos();

                // The header height is read only when ManagerRowLocation is a valid index into
                // FixedHeaderRows. Otherwise the slot is left unset instead of throwing.
                if (oGrid.FixedHeaderRows.Count > oGrid.ManagerRowLocation)
                    oSvData[SvGridDataPos.HeaderHeight] = oGrid.FixedHeaderRows[oGrid.ManagerRowLocation].Height;

                oSvData[SvGridDataPos.SortedColumns] = GetSortedColumns(oGrid);
                return oSvData;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Records the sort columns in the grid's SortedColumns order, so their priority is kept.
        /// Each entry carries only the field name and the direction as an int. A grid with no sort
        /// gives an empty array.
        /// </summary>
        public static SvColumnData[] GetSortedColumns(GridEx oGrid)
        {
            try
            {
                SvColumnData[] oSvData = new SvColumnData[oGrid.SortedColumns.Count];
                for (int i = 0; i < oGrid.SortedColumns.Count; i++)
                {
                    oSvData[i] = new SvColumnData();
                    oSvData[i][SvColumnDataPos.FieldName] = oGrid.SortedColumns[i].FieldName;
                    oSvData[i][SvColumnDataPos.SortDirection] = (Int32)oGrid.SortedColumns[i].SortDirection;
                }
            return oSvData;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Detail grids save only their columns. None of the grid-wide style, scroll or sort slots
        /// are filled.
        /// </summary>
        public static SvGridData GetSvGridData(Xceed.Grid.DetailGrid oGrid)
        {
            try
            {
                SvGridData oSvData = new SvGridData();
                oSvData[SvGridDataPos.Columns] = GetSvColumnData(oGrid.Columns);
                return oSvData;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Snapshots a form's geometry, state and save settings into an SvWindowData. The form must
        /// implement ISavable: otherwise oSave is null, the first member access throws, and the
        /// method logs and returns null. A contained form that has a ParentForm is measured through
        /// that parent. Position, size, placement, topmost, ownership and state are all taken from
        /// the parent.
        /// </summary>
        public static SvWindowData GetSvWindowData (System.Windows.Forms.Form oForm)
        {
            try
            {
                ISavable oSave = oForm as ISavable;
                Form oWindow = oForm;
                SvWindowData oData = new SvWindowData();

                        if (oSave.Contained && oForm.ParentForm != null)
                        {
                            oWindow = oForm.ParentForm;
                        }

                        // When the window is minimized, RestoreBounds is used, so the saved size
                        // and position are those of the normal window, not the minimized one.
                        if (oWindow.WindowState == FormWindowState.Minimized)
                        {
                            oData[SvWindowDataPos.Size] = oWindow.RestoreBounds.Size;
                            oData[SvWindowDataPos.Position] = oWindow.RestoreBounds.Location;
                        }
                        else
                        {
                            oData[SvWindowDataPos.Size] = oWindow.Size;
                            oData[SvWindowDataPos.Position] = oWindow.Location;
                        }

                oData[SvWindowDataPos.Text] = oSave.GetTextForVer86orOlder();
                oData[SvWindowDataPos.WndP] = WndPlacement.GetWindowPlacement(oWindow.Handle);
                oData[SvWindowDataPos.AlwaysOnTop] = oWindow.TopMost;
                oData[SvWindowDataPos.WindowType] = oForm.GetType().FullName;
                oData[SvWindowDataPos.Version] = "17.109.0.0";
                oData[SvWindowDataPos.ExtendedData] = oSave.GetExtendedData();
                oData[SvWindowDataPos.WindowCount] = oSave.GetWindowCount();
                
                // The ownership slot only tells an MDI child apart from every other window.
                if(oWindow.MdiParent != null)
                    oData[SvWindowDataPos.Ownership] = WindowOwnership.MdiChild;
                else
                    oData[SvWindowDataPos.Ownership] = WindowOwnership.None;

                oData[SvWindowDataPos.WindowState] = oWindow.WindowState;
                oData[SvWindowDataPos.RestoreBounds] = oWindow.RestoreBounds;
                oData[SvWindowDataPos.Title] = oSave.Title;
                oData[SvWindowDataPos.TitleUserDefined] = oSave.TitleUserDefined;
                oData[SvWindowDataPos.AutoSaveFileName] = oSave.GetAutoSaveFileName();
                oData[SvWindowDataPos.AutoSaveAppend] = oSave.GetAutoSaveAppend();
                oData[SvWindowDataPos.AutoSaveEnabled] = oSave.GetAutoSaveEnabled();
                oData[SvWindowDataPos.AutoSavePeriod] = oSave.GetAutoSavePeriod();
                oData[SvWindowDataPos.AutoSaveDaily] = oSave.GetAutoSaveDailyEnabled();
                oData[SvWindowDataPos.AutoSaveTimeSpanSecs] = oSave.GetAutoSaveDailySpan();
                oData[SvWindowDataPos.AutoSaveDayToRun] = oSave.GetAutoSaveDayToRun();
                oData[SvWindowDataPos.HideBanner] = oSave.GetHideBanner();
                oData[SvWindowDataPos.RestoreRect] = oSave.GetRestoreRect();
                oData[SvWindowDataPos.FullScreen] = oSave.FullScreen;
                oData[SvWindowDataPos.FullScreenIndex] = oSave.FullScreenIndex;
                // The current DPI values are saved with the window, recording the scaling in
                // effect when its geometry was measured.
                oData[SvWindowDataPos.DpiX] = Phoenix.PUB_fCurrDpiX;
                oData[SvWindowDataPos.DpiY] = Phoenix.PUB_fCurrDpiY;
                oData[SvWindowDataPos.DpiRatio] = Phoenix.PUB_fCurrRatio;
                oData[SvWindowDataPos.DefaultWindowName] = oSave.GetWindowName();
                oData[SvWindowDataPos.SaveKey] = oSave.GetSaveKey();
                oData[SvWindowDataPos.ThisKey] = oSave.ThisKey;
                return oData;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Opens a font dialog that starts from the first grid's font, so oGrids must not be empty.
        /// The grids are kept in PRI_oGrids while the dialog is open, and the Apply button is wired
        /// to oFontDialogApply. On OK, every grid receives the chosen font and PRI_oGrids is
        /// cleared. The handler is removed afterwards: a new delegate for the same target and
        /// method compares equal, so -= detaches it.
        /// </summary>
        public void ShowFontDialog(GridEx[] oGrids)
        {
            try
            {
                FontDialog oFontDialog = new FontDialog();
                this.PRI_oGrids = oGrids;

                oFontDialog.Apply += new System.EventHandler(this.oFontDialogApply);
                // Enable the Apply button.
                oFontDialog.ShowApply = true;
                // Do not allow the user to edit the script.
                oFontDialog.AllowScriptChange = false;
                // Set the starting font for the font dialog.
                oFontDialog.Font = oGrids[0].Font;
                // Show the font dialog.

                if (oFontDialog.ShowDialog() != DialogResult.Cancel)
                {
                    // Apply the selected font to the grids.
                    foreach (GridEx oGrd in oGrids)
                        oGrd.Font = oFontDialog.Font;
                    this.PRI_oGrids = null;
                }

                oFontDialog.Apply -= new System.EventHandler(this.oFontDialogApply);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens the color picker, starting from the first grid's foreground color, whichever
        /// property is being edited. oGridData chooses the property: ForeColor or BackColor. Any
        /// other value leaves every grid unchanged. The grids and the chosen property are kept in
        /// fields so that oColorPickerApply can act on them while the picker is open.
        /// </summary>
        public void ShowColorDialog(GridEx[] oGrids, SvGridDataPos oGridData)
        {
            try
            {
                ColorPicker oColDialog = new ColorPicker(false);
                oColDialog.OnApply += new ColorPicker.Apply(this.oColorPickerApply);

                oColDialog.Color = oGrids[0].ForeColor;

                this.PRI_oGrids = oGrids;
                this.PRI_oGdData = oGridData;
                if (oColDialog.ShowDialog() != DialogResult.Cancel)
                {
                    foreach (GridEx oGrd in oGrids)
                    {
                        switch (this.PRI_oGdData)
                        {
                            case SvGridDataPos.ForeColor:
                                oGrd.ForeColor = oColDialog.Color;
                                break;
                            case SvGridDataPos.BackColor:
                                // A transparent choice is ignored for the background, so the grid
                                // keeps its current back color.
                                if (oColDialog.Color != Color.Transparent)
                                    oGrd.BackColor = oColDialog.Color;
                                break;
                        }
                    }
                    this.PRI_oGrids = null;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region Sys_Stuff.CS.vb
            /// <summary>
            /// Returns the Key of the first record whose Value equals sText exactly. With duplicate
            /// values, the earliest record wins. When there is no match, or the list is null and
            /// the error is logged, String.Empty is returned.
            /// </summary>
            public static String GetKey(List<SingleRecord> oList, String sText)
            {
                try
                {
                    for (int i = 0; i < oList.Count; i++)
                    {
                        if (oList[i].Value == sText)
                        {
                            return oList[i].Key;
                        }
                    }
                    return String.Empty;
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                    return String.Empty;
                }
            }

            /// <summary>
            /// The same first-match search over SingleRecord&lt;int&gt; entries, still comparing
            /// Value to the text and returning the Key as a string.
            /// </summary>
            public static String GetKey(List<SingleRecord<int>> oList, string sText)
            {
                try
                {
                    for (int i = 0; i < oList.Count; i++)
                    {
                        if (oList[i].Value == sText)
                        {
                            return oList[i].Key;
                        }
                    }
                    return String.Empty;
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                    return String.Empty;
                }
            }

            /// <summary>
            /// SND_FILENAME makes the Win32 PlaySound treat the argument as a file path. SND_ASYNC
            /// makes it return at once while the sound plays in the background.
            /// </summary>
            public static void PlaySound(String sFileName)
            {
                try
                {
                    User32Local.PlaySound(sFileName, 0, (uint)(User32Local.SND_ASYNC | User32Local.SND_FILENAME));
                }
                catch (DllNotFoundException)
                {
                    // Mono on Linux has no winmm: no sound, and no error box over the window.
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }

            /// <summary>
            /// Counts how many steps lead up to the root. A root node gives 0, and a contract under
            /// root, exchange and product gives 3. A null node gives -1.
            /// </summary>
            public static int NodeLevel(TreeNode oNode)
            {
                try
                {
                    int iLevel = -1;
                    while(oNode != null)
                    {
                        iLevel++;
                        oNode = oNode.Parent;
                    }
                    return iLevel;
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                    return -1;
                }
            }

	        /// <summary>
	        /// Walks the subtree depth first and removes nodes whose Text equals sText and whose
	        /// Tag, cast to string, equals sToken. A matched node is removed together with its
	        /// children and is not searched further. A non-string Tag makes the cast throw, and the
	        /// error is logged.
	        /// </summary>
	        public static void TraceAndRemoveNode(TreeNode oNode, String sToken, String sText)
            {
                try
                {
                    if (oNode == null)
                        return;

                    if (oNode.Text == sText && (String)oNode.Tag == sToken)
                    {
                        oNode.Remove();
                        return;
                    }
                    if (oNode.Nodes.Count > 0)
                    {
                        foreach (TreeNode oNd in oNode.Nodes)
                            TraceAndRemoveNode(oNd, sToken, sText);
                    }
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }

            /// <summary>
            /// Visits the whole subtree and selects each node whose trimmed Text equals sText and
            /// whose Tag is not null. Later matches overwrite the selection, so the last match in
            /// pre-order is the one left selected.
            /// </summary>
            public static void TraceAndSelectNode(TreeView oTv, TreeNode opNode, String sText, String sTag)
            {
                try
                {
                    if (opNode == null)
                        return;

                    if (opNode.Text.Trim() == sText && opNode.Tag != null)
                    {
                        oTv.SelectedNode = opNode;
                    }
                    if (opNode.Nodes.Count > 0)
                    {
                        foreach (TreeNode oNd in opNode.Nodes)
                        {
                            TraceAndSelectNode(oTv, oNd, sText, sTag);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }

            /// <summary>
            /// True when the market record's instrument-type field equals one of the six listed
            /// strategy or spread names, compared exactly and case-sensitively. An unknown token
            /// reads as an empty string and gives false.
            /// </summary>
            public static Boolean IsSpreadToken(String sToken)
	        {
                try
                {
                    String sInstrType = getMarketField(sToken, 29);
                    if (sInstrType == "Spread" ||
                        sInstrType == "Future Strategy" ||
                        sInstrType == "Future Option Strategy" ||
                        sInstrType == "Future Hybrid Strategy" ||
                        sInstrType == "Equity Option Strategy" ||
                        sInstrType == "Equity Hybrid Strategy")
                        return true;

                    return false;
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                    return false;
                }
	        }
        #endregion

        /// <summary>
        /// Returns field iLocation of the market record for sKey. A null key, a missing record or a
        /// null record all give String.Empty. Errors thrown by Get, such as a bad index, are logged
        /// and also give String.Empty.
        /// </summary>
        public static string getMarketField(String sKey, int iLocation)
        {
            try
            {
                MarketRecord oRec;
                if (sKey != null && AppMain.PUB_oMarketStore.Contains(sKey, out oRec) && oRec != null)
                {
                    return oRec.Get(iLocation);
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Same lookup pattern as getMarketField, against the account store.
        /// </summary>
        public static string getAccountField(String sKey, int iLocation)
        {
            try
            {
                AccountRecord oRec;
                if (sKey != null && AppMain.PUB_oAccountStore.Contains(sKey, out oRec) && oRec != null)
                {
                    return oRec.Get(iLocation);
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Same lookup pattern, against PUB_oIBStore.
        /// </summary>
        public static string getIBField(String sKey, int iLocation)
        {
            try
            {
                IBRecord oRec;
                if (sKey != null && AppMain.PUB_oIBStore.Contains(sKey, out oRec) && oRec != null)
                {
                    return oRec.Get(iLocation);
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Same lookup pattern, against PUB_oFCMStore.
        /// </summary>
        public static string getFCMField(String sKey, int iLocation)
        {
            try
            {
                FCMRecord oRec;
                if (sKey != null && AppMain.PUB_oFCMStore.Contains(sKey, out oRec) && oRec != null)
                {
                    return oRec.Get(iLocation);
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Same lookup pattern, against the product store, whose records PopulateProduct reads.
        /// </summary>
        public static string getProductField(String sKey, int iLocation)
        {
            try
            {
                ProductRecord oRec;
                if (sKey != null && AppMain.PUB_oProductStore.Contains(sKey, out oRec) && oRec != null)
                {
                    return oRec.Get(iLocation);
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Same lookup pattern, against the order store.
        /// </summary>
        public static string getOrderField(String sKey, int iLocation)
        {
            try
            {
                OrderRecord oRec;
                if (sKey != null && AppMain.PUB_oOrderStore.Contains(sKey, out oRec) && oRec != null)
                {
                    return oRec.Get(iLocation);
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Treats null, or any value whose ToString is blank after trimming, as empty. For example,
        /// a string of spaces is empty. A string argument binds to the more specific
        /// IsEmpty(String) overload, not this one.
        /// </summary>
        public static Boolean IsEmpty(Object oValue)
        {
            try
            {
                if (null == oValue || oValue.ToString().Trim().Length == 0)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Unlike IsEmpty, this does not trim, so "  " counts as not empty here, while only null
        /// and "" count as empty.
        /// </summary>
        public static Boolean IsOriginallyEmpty(String sValue)
        {
            try
            {
                if (null == sValue || sValue.Length == 0)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Null, "" and whitespace-only strings are all empty. For example, " \t" gives true.
        /// </summary>
        public static Boolean IsEmpty(String sValue)
        {
            try
            {
                if (null == sValue || sValue.Length == 0 || sValue.Trim().Length == 0)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Resets the auto-liquidate menu item's text and clears its Tag. It then labels the
        /// dashboard menu from the login's user type: "2" and "3" get their own labels, and any
        /// other value, including empty, gets the default label. Last, it asks the tool window to
        /// update its privileged icons.
        /// </summary>
        private void SetPrevilegedItems()
        {
            try
            {
                this.PRI_oMnuSetAutoLiq.Text = "Set Me As Auto-Liquidate User";
                this.PRI_oMnuSetAutoLiq.Tag = null;

                switch (AppMain.PUB_oLoginDetails.sUserType)
                {
                    case "2":
                        this.PRI_oMnuRMSMain.Text = "IB Dashboard";
                        break;
                    case "3":
                        this.PRI_oMnuRMSMain.Text = "Trader Dashboard";
                        break;
                    default:
                        this.PRI_oMnuRMSMain.Text = "FCM Dashboard";
                        break;
                }

                this.PRI_oToolWindow.SetPrivilegedIcons();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
