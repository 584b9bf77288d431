/*
 * Writes one text block per entry of the engine's else counter list. Each block has a heading with
 * the entry's position and hash code, followed by the counter's ToString output. Every block gets
 * its own OMNM and StringBuilder before it is appended to the reply, and an empty list writes
 * nothing.
 */
using System;
using com.prideren.omne.om;
using System.Text;
using System.Collections;

namespace com.prideren.omne.ose
{

    public class display_else_counters: OmneStreamEnginePage
    {
        public display_else_counters():
            base()
        {
            OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data MNM_INDEX_FIELD 1 data + \n");
        }
        
        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
        {
            //============================================================ 
            // display else counter info 
            //============================================================ 
            OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
            IList oElseCounters = oEngine.getElseCounters();
            ElseCounter oC;
            OMNM msg;
            StringBuilder oDump;
            
            for (int i = 0; i < oElseCounters.Count; i++)
            {
                oC = (ElseCounter)oElseCounters[i];
                msg = new OMNM();
                oDump = new StringBuilder();

                // For the third counter, the heading reads "Else Counter #2 (", then its hash code
                // and ")", followed by a blank line.
                oDump.Append("Else Counter #" + i + " (" + oC.GetHashCode() + ")\n\n");
                // Concatenating oC with a string uses the counter's ToString for the body of the
                // block.
                oDump.Append(oC + "\n");
                OMPage.appendText(oWriteMsg, msg, oDump.ToString());
            }
        }
    }
}
