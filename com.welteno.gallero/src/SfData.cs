using System;
using System.Collections.Generic;

namespace com.welteno.gallero
{
  /// <summary>
  /// These routines allow the user to keep a place-holder list containting
  /// objects the size of anything.
  /// </summary>
  public static class SfData
  {
    /// <summary>
    /// Shallow copy: the new array holds the same object references as the original, so changing a
    /// held object shows through both.
    /// </summary>
    public static object[] CloneData(object[] oData)
    {
      return (object[])oData.Clone();
    }

    // Create List of empty place-holders
    // Want:  object[] oData = SfData.GetSfData(typeof(DataType));
    public static object[] GetSfData(Type oType)
    {
      try
      {
        // One less slot than the type has public fields, e.g. a type with 5 public fields gives 4
        // slots. Throws on a null type, which is logged and gives null.
        int iSize = oType.GetFields().Length - 1;
        return new object[iSize];
      }
      catch (Exception Ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(Ex);
      }
      return null;
    }


    // Create List of empty place-holders and copy the given values into it
    // Want:  object[] oData = SfData.GetSfData(typeof(DataType), oOldData);
    public static object[] GetSfData(Type oType, object[] oData)
    {
      try
      {
        if (oData == null)
          return null;
        object[] oTemp = GetSfData(oType);
        if (oTemp == null)
          return null;
        // Copies only the overlap, so extra old values are dropped and missing ones stay null when
        // the field count has changed.
        for (int i = 0; i < oData.Length && i < oTemp.Length; i++)
        {
          oTemp[i] = oData[i];
        }
        return oTemp;
      }
      catch (Exception Ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(Ex);
      }
      return null;
    }

    // Want:  Object oValue = SfData.GetItem(oData, enumPos);
    public static object GetItem(object[] oData, int iPos)
    {
      try
      {
        // A negative position passes this check, throws, and is logged, giving null.
        if (oData == null || oData.Length <= iPos)
          return null;

        return oData[iPos];

      }
      catch (Exception Ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(Ex);
      }
      return null;
    }

    // SfData.SetItem(oData, enumPos, oValue);
    public static void SetItem(object[] oData, int iPos, Object oValue)
    {
      try
      {
        // Positions past the end are silently ignored; a negative one throws and is only logged.
        if (oData == null || oData.Length <= iPos)
          return;

        oData[iPos] = oValue;

      }
      catch (Exception Ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(Ex);
      }
    }



    public static bool IsAllEmpty(object[] oData)
    {
      try
      {
        // A null array throws here and, after logging, reports false rather than empty.
        for (int i = 0; i < oData.Length; i++)
        {
          if (oData[i] != null)
            return false;
        }
        // nothing in there
        return true;
      }
      catch (Exception Ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(Ex);
      }
      return false;
    }


  }


}
