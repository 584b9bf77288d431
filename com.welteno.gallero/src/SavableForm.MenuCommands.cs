using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xceed.Grid;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    public partial class SavableForm : KeyForm, IAppWindow, IUpdateSettings
    {
        /// <summary>
        /// The image operation waiting for TmTick to perform it; None means nothing is pending.
        /// </summary>
        private enum ImageOp
        {
            None,
            Print,
            Save,
            Copy
        }

        /// <summary>
        /// Applies one pending settings action to the user settings fetched from the network.
        /// oContext.WhatToDo picks Save, SaveDefault or ClearDefault, and the matching
        /// SaveSettingsSolo call edits oAppData in place through ref. Only if that call succeeds is
        /// the result written back with SetUserSettings. A null context does nothing, and a null
        /// buffer falls back to saving the current windows instead. Any failing step returns early,
        /// so nothing is written back.
        /// </summary>
        private void OnGetSettings(byte[] oBuffer, SoloContext oContext)
        // Invoked by SaveSettingsSolo when it gets user settings.
        {
            try
            {
                if (oContext == null)
                {
                    return;
                }

                if (oBuffer == null)
                // We do not have a model for default layout (it could be because
                // pressing the Clear button in the Workspace Default Layout dialog).
                // Create a new model.
                {
                    MainFrame.SaveWindowsToNetwork();
                    return;
                }

                // A null result is treated as a failed fetch; the user then chooses between saving
                // the current settings (OK) and leaving things as they are (Cancel).
                SvAppData oAppData = SaveSettingsSolo.RetrieveWindows(oBuffer);
                if (oAppData == null)
                {
                    if (AppMain.pMessage("Getting settings from network failed.\nDo you want to save current settings instead?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        MainFrame.SaveWindowsToNetwork();
                    }
                    return;
                }

                // Each case must succeed before the shared write at the end; an unknown WhatToDo
                // value returns without writing.
                switch (oContext.WhatToDo)
                {
                    case WhatToDo.Save:
                        // Save window data under the application data.
                        if (!SaveSettingsSolo.SaveWindow(ref oAppData, oContext.WindowData))
                        {
                            return;
                        }
                        break;

                    case WhatToDo.SaveDefault:
                        if (!SaveSettingsSolo.SaveModel(ref oAppData, oContext.WindowData))
                        {
                            return;
                        }

                        // PRQ-316, store window layout also.
                        SavableForm oFormToSave = Contained ? ContainerForm : this;
                        // oFormToSave is the container for a contained form and this form
                        // otherwise; a contained form without a container skips the layout step
                        // but keeps the saved model.
                        if (oFormToSave != null)
                        {
                            // No need to check for MaximumHistoryCount here, 
                            // because SaveWindow always replaces the current one for a new one.
                            if (!SaveSettingsSolo.SaveWindow(ref oAppData, MainFrame.GetSvWindowData(oFormToSave)))
                            {
                                return;
                            }
                        }

                        break;

                    case WhatToDo.ClearDefault:
                        // Resets the default model for the window type carried in the context; a
                        // false result leaves the user settings unwritten.
                        if (!SaveSettingsSolo.ApplyDefaultModel(ref oAppData, oContext.Type))
                        {
                            return;
                        }

                        break;

                    default:
                        return;
                }

                // Reached only after a successful case; the second argument is passed as null.
                PRI_oSaveSettingsSolo.SetUserSettings(oAppData, null);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Menu handlers like this one only forward to the work method and log any exception, so a
        /// failure never propagates out of the menu click.
        /// </summary>
        protected virtual void MnuSaveWindowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SaveWindow();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        protected virtual void MnuSaveWindowForStreamingClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SaveWindowForStreaming();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        protected virtual void MnuSaveWindowAsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SaveWindowAs();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// The main frame does the saving and is given this window as the one to write to a file.
        /// </summary>
        protected virtual void MnuSaveWindowToFileClick(object oSender, EventArgs oArgs)
        {
            try
            {
                AppMain.PUB_oMainFrame.SaveWindowToFile(this);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Same toggle as F11: with no control and no index, ToggleFullScreen picks the active grid
        /// or the first one.
        /// </summary>
        protected virtual void MnuFcreenClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleFullScreen();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Reapplies the FullScreenControls option to the grid currently shown full screen, so a
        /// change to the global options takes effect without leaving full screen; UpdateSettings
        /// calls it. It does nothing outside full screen, when the stored index is -1, or when the
        /// index no longer points into PRI_oGrids, for example when a passed control rather than
        /// one of the grids was made full screen.
        /// </summary>
        private void UpdateFullScreenControls()
        // Update appearance of controls in full screen mode.
        {
            try
            {
                if (!PRI_bFullScreen || PRI_iFScreenIndex == -1)
                {
                    return;
                }

                GridEx oGrid;
                if (PRI_iFScreenIndex >= 0 && PRI_iFScreenIndex < PRI_oGrids.Count)
                {
                    oGrid = PRI_oGrids[PRI_iFScreenIndex];
                }
                else
                {
                    return;
                }

                if (!AppMain.PUB_oGlobalOptions.FullScreenControls)
                // Hide visual controls   in full screen mode.
                {
                    // With controls hidden the row selectors and fixed header rows disappear and
                    // only the horizontal scroll bar remains; the else branch restores all three.
                    oGrid.RowSelectorPane.Visible = false;
                    oGrid.ScrollBars = GridScrollBars.Horizontal;
                    foreach (Row oRow in oGrid.FixedHeaderRows)
                    {
                        oRow.Visible = false;
                    }
                }
                else
                // Show visual controls in full screen mode.
                {
                    oGrid.RowSelectorPane.Visible = true;
                    oGrid.ScrollBars = GridScrollBars.Both;
                    foreach (Row oRow in oGrid.FixedHeaderRows)
                    {
                        oRow.Visible = true;
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Switches between full screen and normal mode by moving one control into the overlay
        /// panel PRI_oPnlF and back. Given no control, the target is the grid at iIndex, or with
        /// iIndex -1 the active grid if it belongs to this form, else the first grid. The grid's
        /// index is kept in PRI_iFScreenIndex so the same grid is put back on leaving, into the
        /// parent stored in PRI_oGridParent. Returns false when there is nothing to move or an
        /// exception occurs, and true after raising OnFullScreenChanged.
        /// </summary>
        public virtual bool ToggleFullScreen(Control oControl = null, int iIndex = -1)
        // Returns true if it is successful, otherwise false.
        {
            try
            {
                GridEx oGrid = null;
                if (oControl == null)
                {
                    // An index of 0 or more selects that grid only if it exists; an out-of-range
                    // index leaves oGrid null, and with no control the method then returns false.
                    if (iIndex >= 0)
                    {
                        if (iIndex < PRI_oGrids.Count)
                        {
                            oGrid = PRI_oGrids[iIndex];
                        }
                    }
                    else
                    {
                        oGrid = ActiveControl as GridEx;

                        // Control other than grid may be activated.
                        if (oGrid != null && !PRI_oGrids.Contains(oGrid))
                        {
                            oGrid = null;
                        }

                        // With no usable active grid the first grid is the default; an empty list
                        // leaves oGrid null.
                        if (oGrid == null && PRI_oGrids != null && PRI_oGrids.Count > 0)
                        {
                            oGrid = PRI_oGrids[0];
                        }
                    }
                }

                // Returns false in both directions when there is no target, for example a form
                // with no grids and no control passed.
                if (oControl == null && oGrid == null)
                {
                    return false;
                }

                // Moving a control to another parent can move the focus, so the previously active
                // control is put back after the switch.
                Control oPrevActiveControl = ActiveControl;
                if (!PRI_bFullScreen)
                // Turn on full screen mode for a grid.
                {
                    PRI_bFullScreen = true;
                   
                    PRI_oSbMain.Visible = false;

                    // oGrid is null only when the caller passed a control; PRI_iFScreenIndex is
                    // then not set here and stays as the last restore left it.
                    if (oGrid != null)
                    {
                        PRI_iFScreenIndex = PRI_oGrids.IndexOf(oGrid);

                        if (PRI_iFScreenIndex >= 0 && !AppMain.PUB_oGlobalOptions.FullScreenControls)
                        // Hide visual controls   in full screen mode.
                        {
                            oGrid.RowSelectorPane.Visible = false;
                            oGrid.ScrollBars = GridScrollBars.Horizontal;
                            foreach (Row oRow in oGrid.FixedHeaderRows)
                            {
                                oRow.Visible = false;
                            }
                        }
                    }

                    // From here on oControl is the control being moved: the chosen grid, or the
                    // control the caller passed.
                    if (oGrid != null)
                    {
                        oControl = oGrid;
                    }

                    // The parent must be read before Controls.Add, because adding the control to
                    // the panel removes it from its old parent.
                    PRI_oGridParent = oControl.Parent;
                    PRI_oPnlF.BackColor = oControl.BackColor;
                    PRI_oPnlF.Controls.Add(oControl);
                    // The panel is given the form's whole client size at the top-left corner and
                    // brought to the front, so it lies over the rest of the form.
                    PRI_oPnlF.ClientSize = ClientSize;
                    PRI_oPnlF.Location = new Point(0, 0);
                    PRI_oPnlF.Visible = true;
                    PRI_oPnlF.BringToFront();
                }
                else
                // Restore normal mode for a grid from full screen mode.
                {
                    PRI_bFullScreen = false;

                    // On leaving, the control is added back to the parent saved on entry. The grid
                    // shown full screen, when it is one of the grids, is the one put back.
                    if (PRI_iFScreenIndex >= 0 && PRI_iFScreenIndex < PRI_oGrids.Count)
                    {
                        oGrid = PRI_oGrids[PRI_iFScreenIndex];
                    }
                    // The index is cleared before the control moves back, so
                    // UpdateFullScreenControls does nothing until the next entry.
                    PRI_iFScreenIndex = -1;
                    // Controls are shown again only when the option hid them; with
                    // FullScreenControls on they stayed visible in full screen.
                    if (oGrid != null && !AppMain.PUB_oGlobalOptions.FullScreenControls)
                    // Show visual controls again in normal mode.
                    {
                        oGrid.RowSelectorPane.Visible = true;
                        oGrid.ScrollBars = GridScrollBars.Both;
                        foreach (Row oRow in oGrid.FixedHeaderRows)
                        {
                            oRow.Visible = true;
                        }
                    }

                    if (oGrid != null)
                    {
                        oControl = oGrid;
                    }

                    // Adding back to PRI_oGridParent takes the control out of the panel before the
                    // panel is hidden.
                    PRI_oGridParent.Controls.Add(oControl);
                    PRI_oPnlF.Visible = false;
                }

                // Listeners are told only after the control has moved, so they see the final
                // layout.
                InformFullScreenChanged();
                ActiveControl = oPrevActiveControl;

                return true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// Raises OnFullScreenChanged with this form as sender; an exception from a handler is
        /// logged here instead of reaching ToggleFullScreen.
        /// </summary>
        protected void InformFullScreenChanged()
        {
            try
            {
                if (OnFullScreenChanged != null)
                {
                    OnFullScreenChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Opens the search box only when the form has at least one grid, since GetFocusedGrid
        /// returns null only for an empty grid list or an exception. A contained form with a
        /// container opens the container's box; otherwise this form opens its own.
        /// </summary>
        void FindSomething()
        {
            try
            {
                GridEx oGrid = GetFocusedGrid();
                if (oGrid == null)
                {
                    return;
                }

                if (Contained && ContainerForm != null)
                {
                    ContainerForm.ShowSearchBox();
                }
                else
                {
                    ShowSearchBox();
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Shows the search panel above the other controls and puts the caret in the search text
        /// box, so typing goes there at once.
        /// </summary>
        public void ShowSearchBox()
        {
            try
            {
                PRI_oPnlSearch.Visible = true;
                PRI_oPnlSearch.BringToFront();
                PRI_oTxtSearch.Select();
                PRI_oTxtSearch.Focus();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        
        /// <summary>
        /// Both close handlers, this mouse-up and the Enter one below, only hide the panel; the
        /// search text is left as it is.
        /// </summary>
        void LblSearchCloseMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oPnlSearch.Visible = false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void LblSearchCloseEnterPressed()
        {
            try
            {
                PRI_oPnlSearch.Visible = false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Returns the first grid in PRI_oGrids that has focus, otherwise the first grid, or null
        /// when the list is empty or an exception occurs.
        /// </summary>
        GridEx GetFocusedGrid()
        {
            try
            {
                foreach (GridEx oGrid in PRI_oGrids)
                {
                    if (oGrid.Focused)
                    {
                        return oGrid;
                    }
                }

                return PRI_oGrids.Count > 0 ? PRI_oGrids[0] : null;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }

        /// <summary>
        /// Refreshes a standalone window by opening a clone of it and then closing this one; a
        /// contained window returns false and is left as is. Close is queued with BeginInvoke, so
        /// it runs after the current key handling has returned rather than while this form is still
        /// inside it.
        /// </summary>
        protected virtual bool TryRefreshWindow()
        // Refresh window.
        {
            try
            {
                if (!Contained)
                {
                    OmneConnDetails.LogIfEnabled("Refreshing " + GetWindowName() + "...");
                    CloneWindow();
                    BeginInvoke(new Action(Close));
                    return true;
                }

                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// Does the same key matching as ProcessCmdKey for a caller that routes keys to this form,
        /// returning the action's result and setting bMatched to tell whether any key was
        /// recognized. bMatched starts true and turns false only when no key matches, so after an
        /// exception it stays true while the method returns false. Unlike ProcessCmdKey, a refresh
        /// key that cannot refresh returns false instead of going on to a base handler.
        /// </summary>
        public virtual bool FeedProcessCmdKey(Keys oKeyData, out bool bMatched)
        {
            bMatched = true;
            try
            {
                // Fixed keys are checked before the configurable hotkeys, so a hotkey option set
                // to F11, Shift+F11 or F5 never reaches its own action.
                if (oKeyData == Keys.F11)
                {
                    ToggleFullScreen();
                    return true;
                }

                if (oKeyData == (Keys.F11 | Keys.Shift))
                {
                    ToggleBanner();
                    return true;
                }

                if (oKeyData == Keys.F5)
                {
                    return TryClearSelection();
                }

                // Configurable hotkeys are tried in this order and the first one whose key matches
                // and whose option is enabled wins; a matching key whose option is disabled goes
                // on to the next comparison.
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRefreshWindowKey && 
                    AppMain.PUB_oGlobalOptions.HotRefreshWindowEnabled)
                {
                    return TryRefreshWindow();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotToolbarMenuKey && 
                         AppMain.PUB_oGlobalOptions.HotToolbarMenuEnabled)
                {
                    return TryToolbarMenu();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColContMenuKey && 
                         AppMain.PUB_oGlobalOptions.HotColContMenuEnabled)
                {
                    return TryContMenu();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColAddRemoveKey && 
                         AppMain.PUB_oGlobalOptions.HotColAddRemoveEnabled)
                {
                    return TryAddRemove();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColSizeFitKey && 
                         AppMain.PUB_oGlobalOptions.HotColSizeFitEnabled)
                {
                    return TrySizeFit();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColSizeContentKey && 
                         AppMain.PUB_oGlobalOptions.HotColSizeContentEnabled)
                {
                    return TrySizeContent();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColSizeHeaderKey && 
                         AppMain.PUB_oGlobalOptions.HotColSizeHeaderEnabled)
                {
                    return TrySizeHeader();
                }

                bMatched = false;
                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }
        
        /// <summary>
        /// Unmatched keys go to the base class, and so does the refresh key when TryRefreshWindow
        /// returns false, as in a contained window. Returning true stops the key from reaching the
        /// focused control, which is also what happens after an exception here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        // Mapping F11 to Full Screen mode and 
        // Shift+F11 to Hide banner mode.
        {
            try
            {
                if (oKeyData == Keys.F11)
                {
                    ToggleFullScreen();
                    return true;
                }

                if (oKeyData == (Keys.F11 | Keys.Shift))
                {
                    ToggleBanner();
                    return true;
                }

                if (oKeyData == Keys.F5)
                {
                    return TryClearSelection();
                }

                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRefreshWindowKey && AppMain.PUB_oGlobalOptions.HotRefreshWindowEnabled)
                {
                    if (TryRefreshWindow()) return true;
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotToolbarMenuKey && AppMain.PUB_oGlobalOptions.HotToolbarMenuEnabled)
                {
                    return TryToolbarMenu();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColContMenuKey && AppMain.PUB_oGlobalOptions.HotColContMenuEnabled)
                {
                    return TryContMenu();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColAddRemoveKey && AppMain.PUB_oGlobalOptions.HotColAddRemoveEnabled)
                {
                    return TryAddRemove();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColSizeFitKey && AppMain.PUB_oGlobalOptions.HotColSizeFitEnabled)
                {
                    return TrySizeFit();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColSizeContentKey && AppMain.PUB_oGlobalOptions.HotColSizeContentEnabled)
                {
                    return TrySizeContent();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotColSizeHeaderKey && AppMain.PUB_oGlobalOptions.HotColSizeHeaderEnabled)
                {
                    return TrySizeHeader();
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        #region "Hotkeys"

        /// <summary>
        /// Clears the selection in each grid from GetGrids and returns true in both paths, so F5 is
        /// always consumed, even after an exception.
        /// </summary>
        bool TryClearSelection()
        {
            try
            {
                var oGrids = GetGrids();
                for (int i = 0; i < oGrids.Count; ++i)
                {
                    var oGrid = oGrids[i];
                    oGrid.ClearAllSelection();
                }

                return true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        /// <summary>
        /// The column hotkeys below follow one pattern: they act only when the active control is a
        /// GridEx and return false otherwise, so the key is not consumed; after an exception they
        /// return true.
        /// </summary>
        bool TryContMenu()
        {
            try
            {
                var oGrid = ActiveControl as GridEx;
                if (oGrid != null)
                {
                    oGrid.ShowMenuDef();
                    return true;
                }

                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        bool TryAddRemove()
        {
            try
            {
                var oGrid = ActiveControl as GridEx;
                if (oGrid != null)
                {
                    oGrid.ShowAddRemoveDef();
                    return true;
                }

                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        bool TrySizeFit()
        {
            try
            {
                var oGrid = ActiveControl as GridEx;
                if (oGrid != null)
                {
                    oGrid.SizeFit();
                    return true;
                }

                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        bool TrySizeContent()
        {
            try
            {
                var oGrid = ActiveControl as GridEx;
                if (oGrid != null)
                {
                    oGrid.SizeContent();
                    return true;
                }

                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        bool TrySizeHeader()
        {
            try
            {
                var oGrid = ActiveControl as GridEx;
                if (oGrid != null)
                {
                    oGrid.SizeHeader();
                    return true;
                }

                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        /// <summary>
        /// Pops up the tool menu at the header panel's Location, which Show takes as a point
        /// relative to the header panel itself.
        /// </summary>
        bool TryToolbarMenu()
        {
            try
            {
                PRI_oMnuTool.Show(PRI_oPnlHeader, PRI_oPnlHeader.Location);
                return true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        #endregion

        /// <summary>
        /// This handler and MnuExportCSVClick both run ExportAsCSV.
        /// </summary>
        protected virtual void MnuExportAsCSVClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ExportAsCSV();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Reuses the single grid lines window held by AppMain: it receives this form's grids,
        /// becomes owned by this form and copies its TopMost, so it is not hidden behind an
        /// always-on-top window.
        /// </summary>
        protected virtual void MnuGridLinesClick(object oSender, EventArgs oArgs)
        {
            try
            {
                List<GridEx> oGrids = GetGrids();
                AppMain.PUB_oGridLines.SetGrids(oGrids);
                AppMain.PUB_oGridLines.Owner = this;
                AppMain.PUB_oGridLines.TopMost = TopMost;
                AppMain.PUB_oGridLines.Show();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }


        /// <summary>
        /// Owner-draws only the text panel: the text is right-aligned and vertically centered on
        /// one line, cut at a character when too long, inside the panel bounds less 4 pixels of
        /// width and 2 of height. Other panels are not drawn here.
        /// </summary>
        protected virtual void SbDrawItem(Object oSender, StatusBarDrawItemEventArgs oArgs)
        {
            try
            {
                if (oArgs.Panel == PRI_oSbpText)
                {
                    System.Drawing.StringFormat oFormat = new System.Drawing.StringFormat();
                    oFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
                    oFormat.Trimming = System.Drawing.StringTrimming.Character;
                    oFormat.LineAlignment = StringAlignment.Center;
                    oFormat.Alignment = StringAlignment.Far;

                    oArgs.Graphics.DrawString(oArgs.Panel.Text, PRI_oSbMain.Font, System.Drawing.Brushes.Black,
                                               new System.Drawing.RectangleF(oArgs.Bounds.X, oArgs.Bounds.Y, oArgs.Bounds.Width - 4, oArgs.Bounds.Height - 2), oFormat);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }


        /// <summary>
        /// Opens the title dialog modally with the current title; OnTitleChanged receives the text
        /// the user enters.
        /// </summary>
        protected virtual void MnuTitleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                WindowTitle oWTitle = new WindowTitle(Title);
                oWTitle.Owner = this;
                oWTitle.TopMost = TopMost;
                oWTitle.OnTitleChanged += OnTitleChanged;
                oWTitle.ShowDialog();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Stores a title from the dialog and redraws the caption with SetWindowText. Text that
        /// IsOriginallyEmpty accepts clears the stored title and marks it as not user-defined. Text
        /// equal to GetWindowNameCover() is stored with a trailing space, so the stored title
        /// differs from that name while counting as user-defined; any other text is stored as is.
        /// </summary>
        private void OnTitleChanged(string sTitle)
        {
            try
            {
                if (MainFrame.IsOriginallyEmpty(sTitle))
                {
                    PRI_sTitle = null;
                    PRI_bTitleUserDefined = false;
                }
                else if (sTitle == GetWindowNameCover())
                {
                    PRI_sTitle = sTitle + " ";
                    PRI_bTitleUserDefined = true;
                }
                else
                {
                    PRI_sTitle = sTitle;
                    PRI_bTitleUserDefined = true;
                }

                SetWindowText();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Reapplies the settings that shape this window: the caption text and the full screen
        /// controls.
        /// </summary>
        public virtual void UpdateSettings()
        {
            try
            {
                SetWindowText();
                UpdateFullScreenControls();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Opens a trade history window for one symbol and exchange without an owner and without
        /// waiting; being static, it needs no form instance.
        /// </summary>
        public static void ShowTradeHistory(string sSymbol, string sExchange, 
                                            string sSsboe, bool bAttached)
        {
            try
            {
                TradeHistory oTHistory = new TradeHistory(sSymbol, sExchange, sSsboe, bAttached);
                oTHistory.Show();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Empty here; derived windows override it.
        /// </summary>
        public virtual void AddSearchAndFoundToken(string sToken)
        {
        }

        /// <summary>
        /// Empty here; derived windows override it.
        /// </summary>
        public virtual void ProcessSymbolDotExchange(string sSymDotExchange)
        {
        }

        /// <summary>
        /// Does not print at once: it records Print as the pending ImageOp and enables PRI_oTm, and
        /// TmTick prints on a later tick. Only one operation can be pending, so a second request
        /// before the tick replaces the first.
        /// </summary>
        bool TryPrint()
        {
            try
            {
                PRI_ImageOp = ImageOp.Print;
                PRI_oTm.Enabled = true;
                return true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        void MnuPrintClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryPrint();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Same deferral as TryPrint, with ImageOp.Save.
        /// </summary>
        bool TrySaveImage()
        {
            try
            {
                PRI_ImageOp = ImageOp.Save;
                PRI_oTm.Enabled = true;
                return true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        /// <summary>
        /// Same deferral as TryPrint, with ImageOp.Copy.
        /// </summary>
        bool TryCopyImage()
        {
            try
            {
                PRI_ImageOp = ImageOp.Copy;
                PRI_oTm.Enabled = true;
                return true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return true;
            }
        }

        void MnuSaveImageClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TrySaveImage();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuCopyImageClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryCopyImage();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuExportCSVClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ExportAsCSV();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuExportCSVTmClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ExportCSVTm();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        
        /// <summary>
        /// Opens the timed export dialog modally, filled with the current settings. OnAutoSave is
        /// attached only while the dialog is open, so settings it sends are applied at once and no
        /// handler stays attached after ShowDialog returns; removing a new delegate for the same
        /// method and target detaches the one added.
        /// </summary>
        void ExportCSVTm()
        {
            try
            {
                CSVTimely oCSVTimelyP;
                string sFileName = PRI_sCSVTmFileName;

                oCSVTimelyP = new CSVTimely(sFileName, PRI_bCSVTmAppend, PRI_bCSVTmByTick,
                                            PRI_iCSVTmTickPeriod, PRI_bCSVTmTickAvailable,
                                            PRI_bCSVTmDaily, PRI_iCSVTmDailySpan, PRI_oCSVTmDays);
                oCSVTimelyP.OnAutoSave += new CSVTimely.AutoSaveHandler(OnAutoSave);
                oCSVTimelyP.ShowDialog(this);
                oCSVTimelyP.OnAutoSave -= new CSVTimely.AutoSaveHandler(OnAutoSave);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Detaches both handlers from a closed export dialog; a sender that is not a CSVTimely is
        /// ignored.
        /// </summary>
        void oCSVTimelyClosed(object oSender, FormClosedEventArgs oArgs)
        {
            try
            {
                CSVTimely oCSVTimelyP = oSender as CSVTimely;
                if (oCSVTimelyP == null)
                {
                    return;
                }

                oCSVTimelyP.OnAutoSave -= new CSVTimely.AutoSaveHandler(OnAutoSave);
                oCSVTimelyP.FormClosed -= new FormClosedEventHandler(oCSVTimelyClosed);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Returns the timed export file name; while it is null, ExportAsCSVTm writes nothing.
        /// </summary>
        public string GetAutoSaveFileName()
        {
            try
            {
                return PRI_sCSVTmFileName;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }

        /// <summary>
        /// Reports whether export by tick is on, from PRI_bCSVTmByTick rather than from
        /// AutoSaveAvailable.
        /// </summary>
        public bool GetAutoSaveEnabled()
        {
            try
            {
                return PRI_bCSVTmByTick;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// Returns the number of ticks between timed exports; 1 after an exception.
        /// </summary>
        public int GetAutoSavePeriod()
        {
            try
            {
                return PRI_iCSVTmTickPeriod;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 1;
            }
        }

        public bool GetAutoSaveDailyEnabled()
        {
            try
            {
                return PRI_bCSVTmDaily;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// The fallback is 17 hours in seconds: 17 × 36,000,000,000 ticks / 10,000,000 ticks per
        /// second = 61,200, computed as a long and then cast to int.
        /// </summary>
        public int GetAutoSaveDailySpan()
        {
            try
            {
                return PRI_iCSVTmDailySpan;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return (int)(17 * TimeSpan.TicksPerHour/TimeSpan.TicksPerSecond);
            }
        }

        /// <summary>
        /// Returns the Days value as its underlying integer; 0 after an exception.
        /// </summary>
        public int GetAutoSaveDayToRun()
        {
            try
            {
                return (int)PRI_oCSVTmDays;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }
        
        public bool GetAutoSaveAppend()
        {
            try
            {
                return PRI_bCSVTmAppend;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        public bool GetHideBanner()
        {
            try
            {
                return PRI_bHideBanner;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }


        public Rectangle GetRestoreRect()
        {
            try
            {
                return PRI_oRestoreBounds;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Writes the grid data as CSV to the timed export file: GetCSVData builds the text, a
        /// footer with the current time is added, and SaveFile writes it on a new thread so the UI
        /// does not wait for the disk. The file name and append flag are copied into the thread
        /// argument before the thread starts, so a later change by OnAutoSave does not affect a
        /// write already under way. No file name or no data means no write.
        /// </summary>
        void ExportAsCSVTm()
        {
            try
            {
                if (PRI_sCSVTmFileName == null)
                {
                    return;
                }

                StringBuilder oCSV = GetCSVData();
                if (oCSV == null)
                {
                    return;
                }

                #region "Add footer"

                // A failure while formatting the footer is ignored, so the data is still written
                // without it.
                try
                {
                    // The footer is a blank line, "Updated: " with the time and zone text, and two
                    // line breaks, which separates blocks when exports are appended.
                    oCSV.AppendLine();
                    oCSV.Append("Updated: ");
                    oCSV.Append(DateTime.Now.ToString(OmneConnDetails.TimeFormat, OmneConnDetails.TimeFormatInfo));
                    oCSV.Append(StringTable.TIMEZONEPURE);
                    oCSV.AppendLine();
                    oCSV.AppendLine();
                }
                catch
                {
                }

                #endregion

                Thread oThread = new Thread(SaveFile);
                oThread.Start(new Object[] { PRI_sCSVTmFileName, PRI_bCSVTmAppend, oCSV.ToString() });
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Runs on the export thread and unpacks [file name, append flag, text] in the order
        /// ExportAsCSVTm packs them, then writes, flushes and closes. A missing folder is created
        /// and the file opened again; since the folder is new the file cannot exist yet, so opening
        /// without the append flag makes no difference. Any other failure to open returns without
        /// logging.
        /// </summary>
        void SaveFile(Object oObject)
        {
            try
            {
                TextWriter oWriter = null;

                string sFileName;
                bool bAppend;
                string sCSV;

                Object[] oArr = oObject as Object[];
                sFileName = oArr[0] as string;
                bAppend = (bool)oArr[1];
                sCSV = oArr[2] as string;

                try
                {
                    oWriter = new StreamWriter(sFileName, bAppend);
                }
                catch (DirectoryNotFoundException)
                {
                    if (oWriter != null)
                    {
                        oWriter.Close();
                    }

                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(sFileName));
                        oWriter = new StreamWriter(sFileName);
                    }
                    catch
                    {
                        if (oWriter != null)
                        {
                            oWriter.Close();
                        }

                        return;
                    }
                }
                catch
                {
                    if (oWriter != null)
                    {
                        oWriter.Close();
                    }

                    return;
                }
                oWriter.Write(sCSV);
                oWriter.Flush();
                oWriter.Close();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Receives the settings from the export dialog and stores them. The toolbar export button
        /// gets image index 7 while tick or daily export is on and 6 otherwise. The tick counter
        /// restarts only for a new file name, and with tick export on that new file is written at
        /// once. The tick timer ends up enabled exactly when tick export is on; daily export does
        /// not start it here.
        /// </summary>
        void OnAutoSave(string sFileName, bool bAppend, bool bByTick, int iSecs, bool bDaily, int iDailySpan, Days oDays)
        {
            try
            {
                PRI_bCSVTmByTick = bByTick;
                PRI_iCSVTmTickPeriod = iSecs;
                PRI_bCSVTmDaily = bDaily;
                PRI_iCSVTmDailySpan = iDailySpan;
                PRI_oCSVTmDays = oDays;
                PRI_bCSVTmAppend = bAppend;
                if (PRI_bCSVTmByTick || PRI_bCSVTmDaily)
                {
                    PRI_oTbnExport.ImageIndex = 7;
                }
                else
                {
                    PRI_oTbnExport.ImageIndex = 6;
                }

                // Clear tick counter only if file name changes.
                if (PRI_sCSVTmFileName != sFileName)
                {
                    // Example: same file name, period changed from 10 to 5 with the counter at 7:
                    // the counter is kept, so the next tick makes it 8, which is at least 5, and
                    // the file is written then.
                    PRI_sCSVTmFileName = sFileName;
                    PRI_iCSVTmTickPeriodCurr = 0;
                    if (PRI_bCSVTmByTick)
                    {
                        ExportAsCSVTm();
                        if (!PRI_oCSVTmTickTimer.Enabled)
                        {
                            PRI_oCSVTmTickTimer.Enabled = true;
                        }
                    }
                }

                PRI_oCSVTmTickTimer.Enabled = PRI_bCSVTmByTick;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// For the info panel, draws its text when there is any and hides the two labels; with no
        /// text, centers the labels side by side on the status bar, or hides both when the panel is
        /// narrower than their widths plus 20. Example: bar 600 wide, TPBR 80 and PBO 100, both
        /// visible: 600/2 − (100 + 80 + 8)/2 = 300 − 94 = 206, so TPBR starts at x 206 and PBO 8
        /// pixels to its right; a result below PRI_iLEDWidth is raised to it.
        /// </summary>
        void SbMain_DrawPanel(Object oSender, StatusBarDrawItemEventArgs oArgs)
        {
            try
            {
                if (oArgs.Panel == PRI_oSbpInfo)
                {
                    int iLocX;

                    // Status bar panel instances are reused, so always clear for a new text.
                    int iWPBO = 0;
                    int iWTPBR = 0;

                    if (PRI_oSbpInfo.Text.Length > 0)
                    {
                        oArgs.Graphics.DrawString(PRI_oSbpInfo.Text, PRI_oSbMain.Font, Brushes.Black,
                                                  new Point(oArgs.Bounds.X + 2, oArgs.Bounds.Y + 1));

                        PRI_oLblPBO.Visible = false;
                        PRI_oLblTPBR.Visible = false;
                    }
                    else
                    {
                        if (oArgs.Bounds.Width < PRI_oLblPBO.Width + PRI_oLblTPBR.Width + 20)
                        {
                            PRI_oLblPBO.Visible = false;
                            PRI_oLblTPBR.Visible = false;
                        }
                        else
                        {
                            if (!PRI_oLblPBO.Visible)
                            {
                                PRI_oLblPBO.Visible = true;
                                PRI_oLblTPBR.Visible = true;
                            }
                        }

                        // A hidden label counts as width 0 in the centering.
                        if (PRI_oLblPBO.Visible)
                        {
                            iWPBO = PRI_oLblPBO.Width;
                        }
                        if (PRI_oLblTPBR.Visible)
                        {
                            iWTPBR = PRI_oLblTPBR.Width;
                        }

                        iLocX = (int)(PRI_oSbMain.Width / 2.0 - (iWPBO + iWTPBR + 8) / 2.0);
                        if (iLocX < PRI_iLEDWidth)
                        {
                            iLocX = PRI_iLEDWidth;
                        }

                        PRI_oLblTPBR.Location = new Point(iLocX, PRI_oSbMain.Top + 3);
                        PRI_oLblPBO.Location = new Point(PRI_oLblTPBR.Right + 8, PRI_oSbMain.Top + 4);
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }


        /// <summary>
        /// Performs the image operation that TryPrint, TrySaveImage or TryCopyImage requested. The
        /// timer is turned off first so each request runs once, and the pending op is reset to None
        /// before the call, so a request made during the operation stays pending for the next tick.
        /// A tick with None pending does nothing.
        /// </summary>
        void TmTick(Object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oTm.Enabled = false;
                switch (PRI_ImageOp)
                {
                    case ImageOp.Print:
                        PRI_ImageOp = ImageOp.None;
                        Phoenix.Print(this, null);
                        break;
                    case ImageOp.Save:
                        PRI_ImageOp = ImageOp.None;
                        Phoenix.SaveImage(this, null);
                        break;
                    case ImageOp.Copy:
                        PRI_ImageOp = ImageOp.None;
                        Phoenix.CopyImage(this, null);
                        break;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Draws the divider for a status strip label through DividerPaint; a sender that is not a
        /// ToolStripStatusLabel arrives there as null.
        /// </summary>
        protected void StatusBar_DividerPaint(Object oSender, PaintEventArgs oArgs)
        {
            try
            {
                DividerPaint(oSender as ToolStripStatusLabel, oArgs.Graphics);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Windows whose timed CSV export may run by tick set this in their constructor items.
        /// </summary>
        protected bool AutoSaveAvailable
        {
            get { return PRI_bCSVTmTickAvailable; }
            set { PRI_bCSVTmTickAvailable = value; }
        }

        /// <summary>
        /// Runs once a second while the timed export by tick is on; the file is written every
        /// PRI_iCSVTmTickPeriod seconds.
        /// </summary>
        void CSVTmTickTimerTick(Object oSender, EventArgs oArgs)
        {
            try
            {
                // Counts ticks and exports when the count reaches the period, then starts over.
                // Example: with a period of 5 the file is written on ticks 5, 10 and 15; a period
                // of 0 or less writes on every tick.
                if (++PRI_iCSVTmTickPeriodCurr >= PRI_iCSVTmTickPeriod)
                {
                    PRI_iCSVTmTickPeriodCurr = 0;
                    ExportAsCSVTm();
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Shown for a window that is not saved yet: opens the save dialog with the window's name.
        /// </summary>
        protected virtual void MnuSaveThisClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SaveWindowAs();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuHideBannerClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleBanner();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Hides or shows the header panel; GetHideBanner reports the state for the saved window.
        /// </summary>
        public void ToggleBanner()
        {
            try
            {
                // Header gets the opposite of the flag, and both hide-banner menu items are
                // checked to match it.
                PRI_bHideBanner = !PRI_bHideBanner;
                Header = !PRI_bHideBanner;
                PRI_oMnuHideBanner.Checked = PRI_bHideBanner;
                PRI_oMnuHideBanner2.Checked = PRI_bHideBanner;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuOnTopClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleOnTop();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        public void ToggleOnTop()
        {
            try
            {
                // Both on-top menu items are kept checked to match TopMost.
                TopMost = !TopMost;
                PRI_oMnuOnTop.Checked = TopMost;
                PRI_oMnuOnTop2.Checked = TopMost;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuSeparatorsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetSeparators();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Switches the thousands separators in volumes; windows that show volumes redraw them
        /// in their override.
        /// </summary>
        protected virtual void SetSeparators()
        {
            try
            {
                // Both separator menu items are kept checked to match the flag.
                PRI_bSeparators = !PRI_bSeparators;
                PRI_oMnuSeparators1.Checked = PRI_bSeparators;
                PRI_oMnuSeparators2.Checked = PRI_bSeparators;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Shows the market mode label in the status strip; the windows that trade a market fill it.
        /// </summary>
        protected virtual void AddMarketModeStatus()
        {
            try
            {
                PRI_oTsMode.Visible = true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        protected virtual void ShowDisabledInDebugMode()
        {
        }

        void MnuLiveSpreadsheetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The three spreadsheet handlers differ only in the two boolean arguments; casting
                // this to TimeBars gives null when the form is not a TimeBars.
                Spreadsheet.ShowSpreadsheet(GetActiveGrid(), PRI_oFxGrid, GetWindowName(), true, false, null, this as TimeBars);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuLiveSpreadsheetCrossRefClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Spreadsheet.ShowSpreadsheet(GetActiveGrid(), PRI_oFxGrid, GetWindowName(), true, true, null, this as TimeBars);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuOpenSavedSpreadsheetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Spreadsheet.ShowSpreadsheet(GetActiveGrid(), PRI_oFxGrid, GetWindowName(), false, false, null, this as TimeBars);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Pausing is shared by every grid; OnPauseStreaming updates the menu checks.
        /// </summary>
        void MnuPauseStreamingClick(object oSender, EventArgs oArgs)
        {
            try
            {
                GridEx.PauseStreaming = !GridEx.PauseStreaming;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void MnuSyncTimeClick(object oSender, EventArgs oArgs)
        {
            try
            {
                MainFrame.SyncTime(true);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// A double click on the header maximizes the window or restores it, as on a caption.
        /// </summary>
        void PnlHeaderDblClick(object oSender, EventArgs oArgs)
        {
            try
            {
                WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Tag holds an index into AppMain.PUB_oLEDs, set by OnStatusChange.
        /// </summary>
        void LblStatusPaint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                ToolStripStatusLabel oLabel = oSender as ToolStripStatusLabel;
                // The indicator label gets a divider drawn before its LED image.
                if (oLabel == PRI_oTsInd)
                    DividerPaint(oLabel, oArgs.Graphics);
                // Without a Tag no LED is drawn; the image is drawn 16 by 16 at the label's
                // top-left corner.
                if (oLabel.Tag != null)
                    oArgs.Graphics.DrawImage(AppMain.PUB_oLEDs[(int)oLabel.Tag], 0, 0, 16, 16);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// A pending info text replaces the logos, which are drawn centred when they fit.
        /// </summary>
        void StatusBar_InfoPaint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                ToolStripStatusLabel oLabel = oSender as ToolStripStatusLabel;
                // Any info text is drawn at (4, 0) and the bitmaps are skipped.
                if (PRI_sInfo.Length > 0)
                {
                    oArgs.Graphics.DrawString(PRI_sInfo, PRI_oTs.Font, new SolidBrush(PRI_oTs.ForeColor), new Point(4, 0));
                    return;
                }
                // Nothing is drawn when either bitmap is missing or the label is narrower than
                // both widths plus 20.
                if (PRI_oBmOmne == null || PRI_oBmWelteno == null || oLabel.Width < PRI_oBmOmne.Width + PRI_oBmWelteno.Width + 20)
                    return;
                // Example: label 400 wide, bitmaps 120 and 80 wide: 200 − (120 + 80 + 8)/2 = 200 −
                // 104 = 96, so the first is drawn at x 96 and the second at 96 + 120 + 8 = 224.
                int iLeft = (int)((oLabel.Width / 2.0) - ((PRI_oBmWelteno.Width + PRI_oBmOmne.Width + 8) / 2.0));
                oArgs.Graphics.DrawImage(PRI_oBmWelteno, iLeft, 1, PRI_oBmWelteno.Width, PRI_oBmWelteno.Height);
                oArgs.Graphics.DrawImage(PRI_oBmOmne, iLeft + PRI_oBmWelteno.Width + 8, 1, PRI_oBmOmne.Width, PRI_oBmOmne.Height);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void StatusBar_TimePaint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                ToolStripStatusLabel oLabel = oSender as ToolStripStatusLabel;
                // The time is drawn right-aligned and vertically centered on one line over the
                // whole label.
                StringFormat oFormat = new StringFormat();
                oFormat.FormatFlags = StringFormatFlags.NoWrap;
                oFormat.LineAlignment = StringAlignment.Center;
                oFormat.Alignment = StringAlignment.Far;
                oArgs.Graphics.DrawString(PRI_sTime, oLabel.Font, new SolidBrush(oLabel.ForeColor), new Rectangle(0, 0, oLabel.Width, oLabel.Height), oFormat);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// A right click on the time offers to sync the clock with the server.
        /// </summary>
        void TsTimeMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // MousePosition is in screen coordinates, so it is converted to the strip's client
                // coordinates that Show expects.
                if (oArgs.Button == MouseButtons.Right)
                    PRI_oMnuSync.Show(PRI_oTs, PRI_oTs.PointToClient(Control.MousePosition));
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        void TsTimeMouseEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                // The tooltip is shown on the strip, since a ToolStripStatusLabel is not a Control
                // of its own.
                AppMain.ShowToolTip(PRI_oTip, PRI_oTs, PRI_oTsTime.ToolTipText);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Started once in FrmLoad: shows the time at once instead of at the next OnTime.
        /// </summary>
        void TmTimeTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The timer turns itself off so this runs once; the server time from GetTime is
                // passed with the local clock's seconds.
                PRI_oTmTime.Enabled = false;
                OnTime(AppMain.PUB_oOmneConn.GetTime(), DateTime.Now.Second);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Win32 AppendMenu flags: MF_STRING adds a text item, MF_CHECKED adds a check mark and
        /// MF_SEPARATOR adds a divider line.
        /// </summary>
        private const int MF_STRING = 0x0;
        private const int MF_CHECKED = 0x8;
        private const int MF_SEPARATOR = 0x800;
        /// <summary>
        /// Ids of added items start here and step by 16: 0x100, 0x110, 0x120 and so on.
        /// </summary>
        private const int SYS_MENU_FIRST_ID = 0x100;

        /// <summary>
        /// Rebuilds the system menu from the tool menu's visible items; WndProc performs the click
        /// of the item whose id comes with WM_SYSCOMMAND.
        /// </summary>
        protected void RedoSysMenu()
        {
            try
            {
                // The id map and the pause item id are cleared before rebuilding, so no id from an
                // earlier menu stays valid.
                PRI_oMenuItems.Clear();
                PRI_iPauseStreamId = -1;
                // GetSystemMenu with true resets the window menu to the system default, dropping
                // items added before, and with false returns the handle to change.
                SysMenu.GetSystemMenu(Handle, true);
                IntPtr hMenu = SysMenu.GetSystemMenu(Handle, false);
                if (hMenu == IntPtr.Zero)
                    return;
                // A separator divides the system's own items from the added ones.
                SysMenu.AppendMenu(hMenu, MF_SEPARATOR, IntPtr.Zero, null);
                int iId = SYS_MENU_FIRST_ID;
                AddToSysMenu(hMenu, PRI_oMnuTool.MenuItems, ref iId);
                // Runs after the build so the pause item's check reflects the current state.
                OnPauseStreaming();
            }
            catch (Exception oExc)
            {
                // A platform without system menus (no user32) keeps only the window's own menus.
                AppMain.PUB_oCommonFuns.addToLogSilent(oExc);
            }
        }

        /// <summary>
        /// Appends the items of one tool menu level to the system menu, walking submenus
        /// recursively so their items end up in one flat list. Hidden items are skipped, items with
        /// text "-" become separators, and each other item gets the next id, its checked state at
        /// this moment and an entry in PRI_oMenuItems. Separators and submenu headers use no id.
        /// </summary>
        private void AddToSysMenu(IntPtr hMenu, Menu.MenuItemCollection oItems, ref int iId)
        {
            foreach (MenuItem oItem in oItems)
            {
                if (!oItem.Visible)
                    continue;
                if (oItem.Text == "-")
                {
                    SysMenu.AppendMenu(hMenu, MF_SEPARATOR, IntPtr.Zero, null);
                    continue;
                }
                if (oItem.MenuItems.Count > 0)
                {
                    AddToSysMenu(hMenu, oItem.MenuItems, ref iId);
                    continue;
                }
                SysMenu.AppendMenu(hMenu, oItem.Checked ? MF_CHECKED : MF_STRING, (IntPtr)iId, oItem.Text);
                PRI_oMenuItems[iId] = oItem;
                // Records the id of the second pause streaming item so it can be found by id
                // later.
                if (oItem == PRI_oMnuPauseStreaming2)
                    PRI_iPauseStreamId = iId;
                // The low four bits of a system command are the system's own.
                iId += 16;
            }
        }

        /// <summary>
        /// The tool menu merged under "Header" in the caption menu of an attached window.
        /// </summary>
        protected virtual ContextMenu GetMenuItemsOld()
        {
            return PRI_oMnuTool;
        }
    }
}
