/*
 * Holds risk-criteria settings for three levels (FCM, IB, user), each with a threshold and an
 * enabled flag. Criteria names twelve criterion indexes, 0 through 11, and CriteriaCount returns
 * 12 to match. Criteria2 also keeps an integer criterion per level. Thresholds start as NaN and
 * flags as false until a caller assigns them.
 */
using System;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne;

using Microsoft.VisualBasic.FileIO;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;
using System.Drawing.Design;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.ApplicationServices;
using System.Xml.Schema;
using System.Collections.Concurrent;
using System.Reflection.Emit;

namespace com.welteno.gallero
{
    /// <summary>
    /// Object that stores MG10 Risk criteria data for  specific fcm_id and org_fcm_id combination
    /// </summary>
    [Serializable]
    public class Criteria
    {
        #region PRIVATE MEMBERS
        /// <summary>
        /// Indexes run contiguously from 0 to 11; adding one means raising CriteriaCount so it
        /// stays one more than the highest index.
        /// </summary>
        public const int MIN_ACC_BAL = 0;
        public const int PC_OF_COH_LOST = 1;
        public const int PC_OF_MGN_RES_LOST = 2;
        public const int LOSS_LIM = 3;
        public const int TR_MIN_ACC_BAL = 4;
        public const int LIM_TR_MIN_ACC_BAL = 5;
        public const int EOD_DD = 6;
        public const int LIM_EOD_DD = 7;
        public const int PROFIT_LIM = 8;
        public const int TARGET_ACC_BAL = 9;
        public const int SOFT_LOSS_LIM = 10;
        public const int MIN_AVL_MGN = 11;

        /// <summary>
        /// NaN marks an unset threshold; any ordered comparison with NaN is false.
        /// </summary>
        public double dFCMThreshold = double.NaN, dIBThreshold = double.NaN, dUsrThreshold = double.NaN;

        public bool bFCMEnabled = false, bIBEnabled = false, bUsrEnabled = false;
        #endregion

        #region PUBLIC MEMBERS        
        public static int CriteriaCount
        {
            get
            {
                // Must equal the number of index constants above.
                return 12;
            }
        }
        public Criteria() { }
        #endregion
    }
    [Serializable]
    public class Criteria2
    {
        public double dFCMThreshold = double.NaN, dIBThreshold = double.NaN, dUsrThreshold = double.NaN;

        public bool bFCMEnabled = false, bIBEnabled = false, bUsrEnabled = false;

        /// <summary>
        /// Each level's criterion starts at 0.
        /// </summary>
        public int iFCMCriteria = 0, iIBCriteria = 0, iUsrCriteria = 0;
    }
}
