/*
 * Converts between prices and integer tick indexes using a table of price ranges, each with its
 * own tick size. Ranges are appended with add from string bounds, comparison operators and a tick
 * size. setAnchor then snaps a chosen price to its range's tick grid and makes that grid point
 * index 0. It walks outward from that range so each neighbour's left index copies the previous
 * range's right index. index and price find the first range, in add order, that holds a price or
 * an index and count ticks from that range's bound, so setAnchor must run after the last add.
 */
using System;
using System.Text;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.zenderix {
  /// <summary>
  /// Tick table made of price ranges, each with its own tick size. Maps prices to
  /// tick indexes and tick indexes back to prices, relative to an anchor price.
  /// </summary>
  public class OmneTickTable : Object {
    /// <summary>
    /// Operator codes compare the looked-up value against a bound, value on the left: a left bound
    /// "&gt;=" 10 matches prices of 10 and above. OPERATOR_NONE marks a side with no bound.
    /// </summary>
    public const int OPERATOR_LT = 1;
    public const int OPERATOR_LTEQ = 2;
    public const int OPERATOR_GT = 3;
    public const int OPERATOR_GTEQ = 4;
    public const int OPERATOR_NONE = 5;

    /// <summary>
    /// Price that setAnchor snapped to the grid; it is tick index 0.
    /// </summary>
    private double PRI_dAnchor = 0.0;
    /// <summary>
    /// Ranges in add order. Starts empty rather than null, which priceSlot and indexSlot rely on
    /// when they read Length.
    /// </summary>
    private TickEntry[] PRI_aEntries = new TickEntry[0];

    public OmneTickTable() {
    }

    public bool add(string sLeftPrice, string sRightPrice,
                    string sLeftOp, string sRightOp,
                    string sTickSize)
    {
      TickEntry[] aEntriesNew;

      double dTickSize;
      double dLeftPrice;
      double dRightPrice;

      int iLeftOp;
      int iRightOp;
      int iSize;
      int iIter;

      bool bLeft;
      bool bRight;

      dTickSize = System.Convert.ToDouble(sTickSize);
      dLeftPrice = price(sLeftPrice);
      dRightPrice = price(sRightPrice);
      iLeftOp = op(sLeftOp);
      iRightOp = op(sRightOp);
      bLeft = opPresent(iLeftOp);
      bRight = opPresent(iRightOp);

      if (PRI_aEntries == null) {
        iSize = 1;
      } else {
        iSize = PRI_aEntries.Length + 1;
      }

      // Copies into an array one longer, so order is kept and lookups that stop at the first match
      // favour earlier ranges where ranges overlap.
      aEntriesNew = new TickEntry[iSize];

      for (iIter = 0; iIter < (iSize - 1); iIter++) {
        aEntriesNew[iIter] = PRI_aEntries[iIter];
      }

      PRI_aEntries = aEntriesNew;

      // Index fields stay 0 here; they mean nothing until setAnchor runs.
      PRI_aEntries[iSize - 1] = new TickEntry(dLeftPrice, dRightPrice,
                                              iLeftOp, iRightOp,
                                              bLeft, bRight, dTickSize);

      return true;
    }

    /**
     * Assumes all information is configured
     */
    public void setAnchor(double dPriceIn) {
      TickEntry entry;
      TickEntry next;

      double dAnchor;

      int iEntry;
      int iEntries;
      int iDiffTicks;

      // The price must fall inside some range: priceSlot gives -1 otherwise and the array read
      // below throws.
      iEntry = priceSlot(dPriceIn);
      entry = PRI_aEntries[iEntry];

      // Adding half a tick before truncating rounds to the nearest tick instead of flooring. With
      // a left bound of 10.0, tick 0.5 and price 10.74, (10.99 - 10.0) / 0.5 = 1.98 truncates to
      // 1, so the anchor is 10.5. The cast truncates toward zero, so the offset from a right
      // bound, which is negative, is floored first.
      dPriceIn = dPriceIn + entry.PRO_dTickSize / 2;
      if (entry.PRO_bLeft) {
        dAnchor = entry.PRO_dLeftPrice + entry.PRO_dTickSize * (int) ((dPriceIn - entry.PRO_dLeftPrice) / entry.PRO_dTickSize);
      } else if (entry.PRO_bRight) {
        dAnchor = entry.PRO_dRightPrice + entry.PRO_dTickSize * (int) Math.Floor((dPriceIn - entry.PRO_dRightPrice) / entry.PRO_dTickSize);
      } else {
        dAnchor = dPriceIn;
      }

      PRI_dAnchor = dAnchor;

      // Indexes of this range's bounds relative to the anchor. With left 10.0, tick 0.5 and anchor
      // 10.5, the left index is round(-0.5 / 0.5) = -1. A one-sided range gets the same index on
      // both sides.
      if (entry.PRO_bLeft) {
        entry.PRO_iLeftIndex = (int) Math.Round((entry.PRO_dLeftPrice - PRI_dAnchor) / entry.PRO_dTickSize);
        if (!entry.PRO_bRight) {
          entry.PRO_iRightIndex = entry.PRO_iLeftIndex;
        }
      }

      if (entry.PRO_bRight) {
        entry.PRO_iRightIndex = (int) Math.Round((entry.PRO_dRightPrice - PRI_dAnchor) / entry.PRO_dTickSize);
        if (!entry.PRO_bLeft) {
          entry.PRO_iLeftIndex = entry.PRO_iRightIndex;
        }
      }

      if (PRI_aEntries == null) {
        iEntries = 0;
      } else {
        iEntries = PRI_aEntries.Length;
      }

      // Ranges after this one are taken as contiguous: each left index is the previous right
      // index, and a two-sided range spans its own tick count. With a next range of 20 to 50 at
      // tick 1 following a right index of 19, its indexes become 19 and 49. A range with no right
      // bound keeps its old right index.
      next = entry;
      for (int iIter = iEntry + 1; iIter < iEntries; iIter++) {
        entry = PRI_aEntries[iIter];

        entry.PRO_iLeftIndex = next.PRO_iRightIndex;
        if (entry.PRO_bRight) {
          if (entry.PRO_bLeft) {
            iDiffTicks = (int) Math.Round((entry.PRO_dRightPrice - entry.PRO_dLeftPrice) / (double) entry.PRO_dTickSize);
            entry.PRO_iRightIndex = entry.PRO_iLeftIndex + iDiffTicks;
          } else {
            entry.PRO_iRightIndex = entry.PRO_iLeftIndex;
          }
        }

        next = entry;
      }

      // Mirror walk toward the start: each right index is the following range's left index, and
      // the left index is the right index minus the range's tick count.
      entry = PRI_aEntries[iEntry];
      next = entry;
      for (int iIter = iEntry - 1; iIter >= 0; iIter--) {
        entry = PRI_aEntries[iIter];

        entry.PRO_iRightIndex = next.PRO_iLeftIndex;
        if (entry.PRO_bLeft) {
          if (entry.PRO_bRight) {
            iDiffTicks = (int) Math.Round((entry.PRO_dRightPrice - entry.PRO_dLeftPrice) / (double) entry.PRO_dTickSize);
            entry.PRO_iLeftIndex = entry.PRO_iRightIndex - iDiffTicks;
          } else {
            entry.PRO_iLeftIndex = entry.PRO_iRightIndex;
          }
        }

        next = entry;
      }
    }

    public double tickSize(double dPrice) {
      int iSlot;

      // A price outside every range has tick size 0.0.
      if ((iSlot = priceSlot(dPrice)) == -1) {
        return 0.0;
      }

      return PRI_aEntries[iSlot].PRO_dTickSize;
    }

    // "Forgiving" i.e. returns a computed index based on the entry the given price falls in.
    public int index(double dPrice) {
      TickEntry entry;

      int iSlot;
      int iIndex = -1;

      // Returns -1 when no range holds the price, and also when the matched range has no bound on
      // either side.
      iSlot = priceSlot(dPrice);
      if (iSlot == -1) {
        return iIndex;
      }
      entry = PRI_aEntries[iSlot];

      // Counts ticks back from the right bound when there is one, else forward from the left. With
      // right 20, right index 19, tick 0.5 and price 12, the result is 19 - round(8 / 0.5) = 3.
      // Rounding lets prices off the grid map to the nearest tick.
      if (entry.PRO_bRight) {
        iIndex = entry.PRO_iRightIndex;
        iIndex = iIndex - (int) Math.Round((entry.PRO_dRightPrice - dPrice) / (double) entry.PRO_dTickSize);
      } else if (entry.PRO_bLeft) {
        iIndex = entry.PRO_iLeftIndex;
        iIndex = iIndex + (int) Math.Round((dPrice - entry.PRO_dLeftPrice) / (double) entry.PRO_dTickSize);
      }

      return iIndex;
    }

    /// <summary>
    /// Inverse of index. NaN when no range holds the index, 0.0 when the matched range has no
    /// bounds.
    /// </summary>
    public double price(int iIndex) {
      TickEntry entry;

      int iSlot;
      int iDiffIndex;

      double dPrice = 0.0;

      // A boundary index shared by two ranges goes to the range whose operators accept it first.
      // With ranges >= 10 < 20 and >= 20 < 50, index 19 fails "< 19" in the first and lands in the
      // second, giving 50 - 1 * 30 = 20.
      if ((iSlot = indexSlot(iIndex)) == -1) {
        return double.NaN;
      }

      entry = PRI_aEntries[iSlot];

      if (entry.PRO_bRight) {
        dPrice = entry.PRO_dRightPrice;
        iDiffIndex = entry.PRO_iRightIndex - iIndex;
        dPrice = dPrice - (double) (entry.PRO_dTickSize * iDiffIndex);
      } else if (entry.PRO_bLeft) {
        dPrice = entry.PRO_dLeftPrice;
        iDiffIndex = iIndex - entry.PRO_iLeftIndex;
        dPrice = dPrice + (double) (entry.PRO_dTickSize * iDiffIndex);
      }

      return dPrice;
    }

    /// <summary>
    /// One line per range: left price, operator and index, tick size, then the same for the right
    /// side, with " &lt;&gt; " for a missing side.
    /// </summary>
    public override string ToString() {
      StringBuilder sBuf = new StringBuilder();
      TickEntry entry;

      int iIter;
      int iEntries;

      if (PRI_aEntries == null) {
        iEntries = 0;
      } else {
        iEntries = PRI_aEntries.Length;
      }

      // An OMException from formatting stops the listing; the text built up to that point is still
      // returned.
      try {
        sBuf.Append("anchor : " + com.prideren.omne.om.OMMisc.OMfmtDbl(PRI_dAnchor, 3) + "\n");
        for (iIter = 0; iIter < iEntries; iIter++) {
          entry = PRI_aEntries[iIter];

          if (entry.PRO_bLeft) {
            sBuf.Append(com.prideren.omne.om.OMMisc.OMfmtDbl(entry.PRO_dLeftPrice, 3) + ", " + opDesc(entry.PRO_iLeftOp) + ", " + entry.PRO_iLeftIndex);
          } else {
            sBuf.Append(" <> ");
          }
          sBuf.Append("  <-- " + com.prideren.omne.om.OMMisc.OMfmtDbl(entry.PRO_dTickSize, 3) + " --> ");
          if (entry.PRO_bRight) {
            sBuf.Append(com.prideren.omne.om.OMMisc.OMfmtDbl(entry.PRO_dRightPrice, 3) + ", " + opDesc(entry.PRO_iRightOp) + ", " + entry.PRO_iRightIndex);
          } else {
            sBuf.Append(" <> ");
          }
          sBuf.Append("\n");
        }
      } catch (OMException) {
      }

      return sBuf.ToString();
    }

    /// <summary>
    /// Returns the position of the first range whose present bounds all accept the price, or -1.
    /// Every range is checked, so the cost grows with the number of ranges.
    /// </summary>
    private int priceSlot(double dPrice) {
      TickEntry entry;

      int iEntries;

      bool boolLeftOp;
      bool boolRightOp;

      iEntries = PRI_aEntries.Length;

      for (int iIter = 0; iIter < iEntries; iIter++) {
        entry = PRI_aEntries[iIter];

        boolLeftOp = false;
        boolRightOp = false;

        if (entry.PRO_bLeft) {
          switch (entry.PRO_iLeftOp) {
          case OPERATOR_LT :
            if (dPrice < entry.PRO_dLeftPrice) {
              boolLeftOp = true;
            }
            break;
          case OPERATOR_LTEQ :
            if (dPrice <= entry.PRO_dLeftPrice) {
              boolLeftOp = true;
            }
            break;
          case OPERATOR_GT :
            if (dPrice > entry.PRO_dLeftPrice) {
              boolLeftOp = true;
            }
            break;
          case OPERATOR_GTEQ :
            if (dPrice >= entry.PRO_dLeftPrice) {
              boolLeftOp = true;
            }
            break;
         default :
            break;
          }
        } else {
          // A missing left bound accepts any value; the right side is checked the same way.
          boolLeftOp = true;
        }

        if (boolLeftOp) {
          if (entry.PRO_bRight) {
            switch (entry.PRO_iRightOp) {
            case OPERATOR_LT :
              if (dPrice < entry.PRO_dRightPrice) {
                boolRightOp = true;
              }
              break;
            case OPERATOR_LTEQ :
              if (dPrice <= entry.PRO_dRightPrice) {
                boolRightOp = true;
              }
              break;
            case OPERATOR_GT :
              if (dPrice > entry.PRO_dRightPrice) {
                boolRightOp = true;
              }
              break;
            case OPERATOR_GTEQ :
              if (dPrice >= entry.PRO_dRightPrice) {
                boolRightOp = true;
              }
              break;
            default :
              break;
            }
          } else {
            boolRightOp = true;
          }

          if (boolRightOp) {
            return iIter;
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// Same matching as priceSlot but on the index fields, so results depend on setAnchor having
    /// filled them.
    /// </summary>
    private int indexSlot(int iIndex) {
      TickEntry entry;

      int iEntries;

      bool boolLeftOp;
      bool boolRightOp;

      iEntries = PRI_aEntries.Length;

      for (int iIter = 0; iIter < iEntries; iIter++) {
        entry = PRI_aEntries[iIter];

        boolLeftOp = false;
        boolRightOp = false;

        if (entry.PRO_bLeft) {
          switch (entry.PRO_iLeftOp) {
          case OPERATOR_LT :
            if (iIndex < entry.PRO_iLeftIndex) {
              boolLeftOp = true;
            }
            break;
          case OPERATOR_LTEQ :
            if (iIndex <= entry.PRO_iLeftIndex) {
              boolLeftOp = true;
            }
            break;
          case OPERATOR_GT :
            if (iIndex > entry.PRO_iLeftIndex) {
              boolLeftOp = true;
            }
            break;
          case OPERATOR_GTEQ :
            if (iIndex >= entry.PRO_iLeftIndex) {
              boolLeftOp = true;
            }
            break;
          default :
            break;
          }
        } else {
          boolLeftOp = true;
        }

        if (boolLeftOp) {
          if (entry.PRO_bRight) {
            switch (entry.PRO_iRightOp) {
            case OPERATOR_LT :
              if (iIndex < entry.PRO_iRightIndex) {
                boolRightOp = true;
              }
              break;
            case OPERATOR_LTEQ :
              if (iIndex <= entry.PRO_iRightIndex) {
                boolRightOp = true;
              }
              break;
            case OPERATOR_GT :
              if (iIndex > entry.PRO_iRightIndex) {
                boolRightOp = true;
              }
              break;
            case OPERATOR_GTEQ :
              if (iIndex >= entry.PRO_iRightIndex) {
                boolRightOp = true;
              }
              break;
            default :
              break;
            }
          } else {
            boolRightOp = true;
          }

          if (boolRightOp) {
            return iIter;
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// Text form of an operator code, used only by ToString; codes outside the five constants show
    /// as "?".
    /// </summary>
    private string opDesc(int iOp) {
      string sDesc = null;

      switch (iOp) {
      case OPERATOR_LT :
        sDesc = "<";
        break;
      case OPERATOR_LTEQ :
        sDesc = "<=";
        break;
      case OPERATOR_GT :
        sDesc = ">";
        break;
      case OPERATOR_GTEQ :
        sDesc = ">=";
        break;
      case OPERATOR_NONE :
        sDesc = " ";
        break;
      default :
        sDesc = "?";
        break;
      }

      return sDesc;
    }

    /// <summary>
    /// Null and "inf" both become 0.0. The value only matters when the matching operator is
    /// present, since a missing operator makes the bound ignored.
    /// </summary>
    private double price(string sPrice) {
      if (sPrice == null) {
        return 0.0;
      }

      if (sPrice.CompareTo("inf") == 0) {
        return 0.0;
      }

      return System.Convert.ToDouble(sPrice);
    }

    /// <summary>
    /// Only exact matches of the four operator strings count; anything else, including extra
    /// spaces, leaves that side unbounded.
    /// </summary>
    private int op(string sOp) {
      if (sOp == null) {
        return OPERATOR_NONE;
      }

      if (sOp.CompareTo("<") == 0) {
        return OPERATOR_LT;
      } else if (sOp.CompareTo("<=") == 0) {
        return OPERATOR_LTEQ;
      } else if (sOp.CompareTo(">") == 0) {
        return OPERATOR_GT;
      } else if (sOp.CompareTo(">=") == 0) {
        return OPERATOR_GTEQ;
      }

      return OPERATOR_NONE;
    }

    /// <summary>
    /// A bound exists only for the four comparison operators.
    /// </summary>
    private bool opPresent(int iOp) {
      switch (iOp) {
      case OPERATOR_LT :
        return true;
      case OPERATOR_LTEQ :
        return true;
      case OPERATOR_GT :
        return true;
      case OPERATOR_GTEQ :
        return true;
      case OPERATOR_NONE :
        return false;
      default :
        return false;
      }
    }
  }

  /// <summary>
  /// One range of the table, bounded on zero, one or two sides, with a fixed tick size inside it.
  /// Fields are written by OmneTickTable directly.
  /// </summary>
  public class TickEntry : Object {
    protected internal double PRO_dLeftPrice;

    protected internal double PRO_dRightPrice;

    protected internal int PRO_iLeftOp;

    protected internal int PRO_iRightOp;

    /// <summary>
    /// Tick indexes of the bounds relative to the anchor, set by setAnchor; 0 before that.
    /// </summary>
    protected internal int PRO_iLeftIndex;

    protected internal int PRO_iRightIndex;

    /// <summary>
    /// Whether each side has a bound. When false, the price, operator and index of that side are
    /// not used for matching.
    /// </summary>
    protected internal bool PRO_bLeft;

    protected internal bool PRO_bRight;

    protected internal double PRO_dTickSize;

    public TickEntry(double dLeftPrice, double dRightPrice,
                          int iLeftOp, int iRightOp,
                          bool bLeft, bool bRight,
                          double dTickSize)
    {
      PRO_dLeftPrice = dLeftPrice;
      PRO_dRightPrice = dRightPrice;

      PRO_iLeftOp = iLeftOp;
      PRO_iRightOp = iRightOp;

      PRO_bLeft = bLeft;
      PRO_bRight = bRight;

      PRO_dTickSize = dTickSize;
    }
  }
}
