/*
 * Extends the grid column with extra per-column settings that live only in fields: display,
 * spreadsheet and translated titles, a format string, visibility and image flags, a sort
 * direction, markers for user-set colors, and a linked ColumnEdit. Both constructors seed MinWidth
 * from the global options, or use 12 when those are not loaded yet. The hiding Width property then
 * clamps assignments to the MinWidth–MaxWidth range. SetTimeZone keeps Title, BaseText and
 * AdditionalText consistent, as a base text plus the StringTable.TIMEZONE suffix.
 */
using System;
using Xceed.Grid;

namespace com.welteno.gallero {
    public class ColumnEx : Column {
        private string PRI_sSpreadsheetTitle;
        private string PRI_sDisplayTitle;
        private SortDirection PRI_oSortDirection;
        private bool PRI_bDefaultVisibility = true;
        private bool PRI_bDoNotShow = false;
        private bool PRI_bShowInSpreadsheet = false;
        private bool PRI_bImageColumn = false;
        private string PRI_sFormat;
        private bool PRI_bUseTagAsText = false;
        private bool PRI_bUserDefined = false;
        private string PRI_sTranslated;
        private string PRI_sBaseText;
        private string PRI_sAdditionalText;
        public int PUB_iTag = 0;
        private bool PRI_bForeColUD = false;
        private bool PRI_bBackColUD = false;
        private ColumnEdit PRI_oEdit = null;

        public string Format {
            get {
                return PRI_sFormat;
            }
            set {
                PRI_sFormat = value;
            }
        }

        public bool UseTagAsText {
            get {
                return PRI_bUseTagAsText;
            }
            set {
                PRI_bUseTagAsText = value;
            }
        }

        public bool UserDefined {
            get {
                return PRI_bUserDefined;
            }
            set {
                PRI_bUserDefined = value;
            }
        }

        public bool ForeColorUserDefined {
            get {
                return PRI_bForeColUD;
            }
            set {
                PRI_bForeColUD = value;
            }
        }

        public bool BackColorUserDefined {
            get {
                return PRI_bBackColUD;
            }
            set {
                PRI_bBackColUD = value;
            }
        }

        public ColumnEdit EditColumn {
            get {
                return PRI_oEdit;
            }
            set {
                PRI_oEdit = value;
            }
        }

        /// <summary>
        /// MinWidth is read from AppMain.PUB_oGlobalOptions when that object exists and falls back
        /// to 12 otherwise. Columns built before the options load therefore keep 12 until it is set
        /// again. The two-argument constructor below repeats this exactly.
        /// </summary>
        public ColumnEx(string sTitle)
            : base(sTitle) {
            if (AppMain.PUB_oGlobalOptions == null) {
                this.MinWidth = 12;
            } else {
                this.MinWidth = AppMain.PUB_oGlobalOptions.GridMinColWidth;
            }
        }
        public ColumnEx(string sTitle, Type oType)
            : base(sTitle, oType) {
            if (AppMain.PUB_oGlobalOptions == null) {
                this.MinWidth = 12;
            } else {
                this.MinWidth = AppMain.PUB_oGlobalOptions.GridMinColWidth;
            }
        }

        public Boolean DefaultVisibility {
            get {
                return PRI_bDefaultVisibility;
            }
            set {
                PRI_bDefaultVisibility = value;
            }
        }

        public SortDirection InternalSortDirection {
            get {
                return PRI_oSortDirection;
            }
            set {
                PRI_oSortDirection = value;
            }
        }

        public Boolean DoNotShow {
            get {
                return PRI_bDoNotShow;
            }
            set {
                PRI_bDoNotShow = value;
            }
        }

        public Boolean ShowInSpreadsheet {
            get {
                return PRI_bShowInSpreadsheet;
            }
            set {
                PRI_bShowInSpreadsheet = value;
            }
        }

        public Boolean ImageColumn {
            get {
                return PRI_bImageColumn;
            }
            set {
                PRI_bImageColumn = value;
            }
        }

        /// <summary>
        /// The title is rebuilt as sFirstPart followed by StringTable.TIMEZONE, and the two pieces
        /// are stored separately in BaseText and AdditionalText. Nothing is assigned when the
        /// composed title already equals Title, so repeated calls with the same text leave the
        /// column untouched. Any exception is swallowed, which can leave Title updated while
        /// BaseText and AdditionalText are not.
        /// </summary>
        public void SetTimeZone(string sFirstPart) {
            try {
                string sTitle;
                sTitle = sFirstPart + StringTable.TIMEZONE;
                if (this.Title != sTitle) {
                    this.Title = sTitle;
                    this.BaseText = sFirstPart;
                    this.AdditionalText = StringTable.TIMEZONE;
                }
            } catch { }
        }
        public string DisplayTitle {
            get {
                return PRI_sDisplayTitle;
            }
            set {
                PRI_sDisplayTitle = value;
            }
        }

        /// <summary>
        /// A null or empty stored value makes the getter fall back to the current Title. Assigning
        /// "" therefore restores the fallback instead of producing an empty spreadsheet heading.
        /// </summary>
        public string SpreadsheetTitle {
            get {
                if (!String.IsNullOrEmpty(PRI_sSpreadsheetTitle)) {
                    return PRI_sSpreadsheetTitle;
                }
                return this.Title;
            }
            set {
                PRI_sSpreadsheetTitle = value;
            }
        }

        public String TranslatedTitle {
            get {
                return PRI_sTranslated;
            }
            set {
                PRI_sTranslated = value;
            }
        }

        public String BaseText {
            get {
                return PRI_sBaseText;
            }
            set {
                PRI_sBaseText = value;
            }
        }

        public String AdditionalText {
            get {
                return PRI_sAdditionalText;
            }
            set {
                PRI_sAdditionalText = value;
            }
        }

        /// <summary>
        /// The modifier `new` hides the base Width rather than overriding it. The clamping applies
        /// only when the column is reached through a ColumnEx-typed reference; code that holds it
        /// as a plain Column writes base.Width directly.
        /// </summary>
        public new int Width {
            get {
                return base.Width;
            }
            set {
                // A MaxWidth of -1 is treated as having no upper limit. For example, with MinWidth
                // 12 and MaxWidth -1, the value 500 is stored as is and 5 is raised to 12. With
                // MaxWidth 100, the value 150 fails the range test and is stored as 100.
                if (value >= this.MinWidth && (value <= this.MaxWidth || this.MaxWidth == -1)) {
                    base.Width = value;
                } else {
                    if (value > this.MinWidth) {
                        base.Width = this.MaxWidth;
                    } else if (value < this.MinWidth) {
                        base.Width = this.MinWidth;
                    }
                }
            }
        }
    }
}
