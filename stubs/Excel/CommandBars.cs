// Stand-in for the Office command bars (Microsoft.Office.Core) that Spreadsheet.cs looks a menu
// control up in. The stand-in has one menu bar per name asked for, each control found enabled.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public class CommandBars
    {
        private readonly Dictionary<object, CommandBar> PRI_oBars = new Dictionary<object, CommandBar>();

        public CommandBar this[object oIndex]
        {
            get
            {
                CommandBar oBar;
                if (!PRI_oBars.TryGetValue(oIndex, out oBar))
                    PRI_oBars[oIndex] = oBar = new CommandBar();
                return oBar;
            }
        }
    }

    public class CommandBar
    {
        private readonly Dictionary<object, CommandBarControl> PRI_oControls = new Dictionary<object, CommandBarControl>();

        public CommandBarControl FindControl(object oType, object oId, object oTag, object oVisible, object oRecursive)
        {
            CommandBarControl oControl;
            if (!PRI_oControls.TryGetValue(oId ?? "", out oControl))
                PRI_oControls[oId ?? ""] = oControl = new CommandBarControl();
            return oControl;
        }
    }

    public class CommandBarControl
    {
        public bool Enabled { get; set; } = true;
    }
}
