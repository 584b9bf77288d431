/*
 * Orders LaunchItem objects by the LaunchInfo each carries. SortType picks the primary key and the
 * tie-breakers, drawn from WindowOrder, the integer value of SettingsType, SaveName and SSBOE. An
 * exception during any comparison makes the pair compare as equal.
 */
using System.Collections.Generic;

namespace com.welteno.gallero
{
  public class ILaunchSorter : IComparer<LaunchItem>
  {

    /// <summary>
    /// A value matching no case in Compare makes every pair compare equal.
    /// </summary>
    private LaunchSortType PRI_oSortType;
    public LaunchSortType SortType
    {
      get { return PRI_oSortType; }
      set { PRI_oSortType = value; }
    }



    public ILaunchSorter()
    {

    }

    /// <summary>
    /// Returns negative, zero or positive as oA sorts before, with or after oB. For example, under
    /// WindowType, WindowOrder 1 against 3 gives a negative result, and SettingsType is never
    /// consulted.
    /// </summary>
    public int Compare(LaunchItem oA, LaunchItem oB)
    {
      try
      {
        int iResult = 0;
        LaunchInfo oInfoA = oA.LaunchInfo;
        LaunchInfo oInfoB = oB.LaunchInfo;
        Comparer<int> intComparer = Comparer<int>.Default;

        #region Sorting Logic
        switch (PRI_oSortType)
        {
          case LaunchSortType.WindowType:
            iResult = intComparer.Compare(oInfoA.WindowOrder, oInfoB.WindowOrder);
            if (iResult == 0)
              iResult = intComparer.Compare((int)oInfoA.SettingsType, (int)oInfoB.SettingsType);
            if (iResult == 0)
              iResult = string.Compare(oInfoA.SaveName, oInfoB.SaveName);
            break;
          case LaunchSortType.SettingsType:
            iResult = intComparer.Compare((int)oInfoA.SettingsType, (int)oInfoB.SettingsType);
            if (iResult == 0)
              iResult = intComparer.Compare(oInfoA.WindowOrder, oInfoB.WindowOrder);
            if (iResult == 0)
              iResult = string.Compare(oInfoA.SaveName, oInfoB.SaveName);
            break;
          case LaunchSortType.Name:
            iResult = string.Compare(oInfoA.SaveName, oInfoB.SaveName);
            if (iResult == 0)
              iResult = intComparer.Compare(oInfoA.WindowOrder, oInfoB.WindowOrder);
            if (iResult == 0)
              iResult = intComparer.Compare((int)oInfoA.SettingsType, (int)oInfoB.SettingsType);
            break;
          // Under Date, ties fall through to SettingsType and then WindowOrder, and SaveName is
          // never compared.
          case LaunchSortType.Date:
            iResult = intComparer.Compare(oInfoA.SSBOE, oInfoB.SSBOE);
            if (iResult == 0)
              iResult = intComparer.Compare((int)oInfoA.SettingsType, (int)oInfoB.SettingsType);
            if (iResult == 0)
              iResult = intComparer.Compare(oInfoA.WindowOrder, oInfoB.WindowOrder);
            break;
          default:
            break;
        }


        #endregion

        return iResult;
      }
      catch
      {
        // A null item or LaunchInfo throws above and lands here, so that pair counts as equal.
        return 0;
      }
    }

  }
}
