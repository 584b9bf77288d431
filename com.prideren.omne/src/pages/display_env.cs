/*
 * Prints environment variables as key=value lines for the requester. Two optional parameters
 * choose the lookup: MNM_ENVIRONMENT_VARIABLE names one key and MNM_GENERIC_PARAMETER names a set.
 * With no key, the whole default or named set is listed. With a key, only that one entry is read,
 * and a key that is not found throws an invalid-parameter error. The collected text goes to
 * OMPage.appendText with a new NM.
 */
using System;
using System.Text;
using OMPage = com.prideren.omne.om.OMPage;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMMisc = com.prideren.omne.om.OMMisc;
using OMException = com.prideren.omne.om.OMException;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMDefines = com.prideren.omne.om.OMDefines;

namespace com.prideren.omne.pages {
  public class display_env : OMPage {

    public display_env() : base()
    {
      string sHelpString = "[MNM_ENVIRONMENT_VARIABLE 1 <var>] [MNM_GENERIC_PARAMETER 1 <env_key>]\n";
      base.OMsetHelp(sHelpString);
    }
      
    // routine that the derived class must implement
    public override void OMrunPage(OMNEVerse oVerse, String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, String sLang) {
      StringBuilder oData = new StringBuilder(8192);
      OMNM oNM = new OMNM();
      System.Collections.IDictionary oEnvDict = null;
      System.Collections.IDictionaryEnumerator oEnvDictIter = null;
      string sName = "";
      string sEnvKey = "";
      string sVariable = "";

      // only english output is supported
      if(sLang.CompareTo("english") != 0)
        return;
      
      // An empty value counts as not given. sName selects the set and sEnvKey selects the single
      // variable.
      sName = OMPage.getOptParam(oReadNM, OMDefines.MNM_GENERIC_PARAMETER);
      sEnvKey = OMPage.getOptParam(oReadNM, OMDefines.MNM_ENVIRONMENT_VARIABLE);
      if(OMPage.empty(sEnvKey)) {
        if(OMPage.empty(sName))
          oEnvDict = OMMisc.OMgetEnvSet();
        else
          oEnvDict = OMMisc.OMgetEnvSet(sName);
        // iterate through set dumping into data
        oEnvDictIter = oEnvDict.GetEnumerator();
        // The loop reuses sEnvKey for each entry's key, so after the loop it no longer holds the
        // request value.
        while(oEnvDictIter.MoveNext()) {
          sEnvKey = (string) oEnvDictIter.Key;
          sVariable = (string) oEnvDictIter.Value;
          // append to data
          oData.Append(sEnvKey + "=" + sVariable + "\n");
        }
      }
      else {
        if(OMPage.empty(sName)) {
          // A null result means the key is not in the set. That is reported as an invalid
          // parameter rather than as an empty line.
          if((sVariable = OMMisc.OMgetEnv(sEnvKey)) == null)
            throw OMErrors.OMcreate(OMDefines.OME_INVALID_PARAMETER, this, "display_env");
          oData.Append(sEnvKey + "=" + sVariable + "\n");
        }
        else {
          if((sVariable = OMMisc.OMgetEnv(sName, sEnvKey)) == null)
            throw OMErrors.OMcreate(OMDefines.OME_INVALID_PARAMETER, this, "display_env");
          oData.Append(sEnvKey + "=" + sVariable + "\n");
        }
      }
      
      OMPage.appendText(oWriteMsg, oNM, oData.ToString());
      
    }

  }
}
