/*
 * Measures data throughput over three look-back windows using a shared ring of cumulative meter
 * readings. Start clears the ring and enables sampling. Each CalcRates call advances the write
 * index, stores the current reading from OmneConnDetails.GetDataMeters, and then has every
 * DataRate compare it with the reading its Period steps earlier. SetPeriods sizes the ring to fit
 * the longest window, and Stop disables sampling and blanks the three rates. Results go out
 * through OnDataRateChanged and are kept for GetLastRates.
 */
namespace com.welteno.gallero 
{
	using com.prideren.omne.om;

	public class DataRates
	{
		public delegate void DataRateHandler(DataRateType oRateType, string sDataRate);
		public static event DataRateHandler OnDataRateChanged;

		/// <summary>
		/// Ring of readings, where -1 marks a slot not yet written; SetPeriods resizes it to the
		/// longest period plus one.
		/// </summary>
		private static long[] PRI_lMeters = new long[2];
		private static int PRI_iPtr = -1;
		private static bool PRI_bEnable;
		private static DataRate PRI_oRate1 = new DataRate(DataRateType.Rate1, 5);
		private static DataRate PRI_oRate2 = new DataRate(DataRateType.Rate2, 10);
		private static DataRate PRI_oRate3 = new DataRate(DataRateType.Rate3, 30);

		public static string[] GetLastRates()
		{
			try
			{
				return new string[] { PRI_oRate1.LastRate.ToString("0.0"), PRI_oRate2.LastRate.ToString("0.0"), PRI_oRate3.LastRate.ToString("0.0") };
			}
			catch
			{
				return null;
			}
		}

		public static string[] GetLastPeriods()
		{
			try
			{
				return new string[] { PRI_oRate1.Period.ToString(), PRI_oRate2.Period.ToString(), PRI_oRate3.Period.ToString() };
			}
			catch
			{
				return null;
			}
		}

		public static void Stop()
		{
			PRI_bEnable = false;
			PRI_oRate1.Reset();
			PRI_oRate2.Reset();
			PRI_oRate3.Reset();
		}

		public static void Start()
		{
			if (!PRI_bEnable)
			{
				// Set to -1 so the first CalcRates writes slot 0; the guard above keeps a repeated
				// Start from wiping readings already collected.
				PRI_iPtr = -1;

				for (int i = 0; i < PRI_lMeters.Length; i++)
				{
					PRI_lMeters[i] = -1;
				}

				PRI_bEnable = true;
			}
		}

		public static void SetPeriods(int iPeriod1, int iPeriod2, int iPeriod3)
		{
			PRI_oRate1.Period = iPeriod1;
			PRI_oRate2.Period = iPeriod2;
			PRI_oRate3.Period = iPeriod3;

			int iMax;

			if (iPeriod1 > iPeriod2)
			{
				if (iPeriod1 > iPeriod3)
				{
					iMax = iPeriod1;
				}
				else
				{
					iMax = iPeriod3;
				}
			}
			else if (iPeriod2 > iPeriod3)
			{
				iMax = iPeriod2;
			}
			else
			{
				iMax = iPeriod3;
			}

			// A window of N steps needs N+1 readings, so periods 5, 10 and 30 give a ring of 31.
			iMax++;

			if (PRI_lMeters.Length < iMax)
			{
				ExpandArray(ref PRI_lMeters, iMax);
			}
			else if (PRI_lMeters.Length > iMax)
			{
				ContractArray(ref PRI_lMeters, iMax);
			}
		}

		public static void ExpandArray(ref long[] lArray, int iLength)
		{
			try
			{
				long[] lCopy = lArray;
				lArray = new long[iLength];

				for (int i = 0; i < lCopy.Length; i++)
				{
					lArray[i] = lCopy[i];
				}

				// New slots get -1 so that GetLowerBound treats them as unwritten.
				for (int i = lCopy.Length; i < lArray.Length; i++)
				{
					lArray[i] = -1;
				}
			}
			catch
			{ }
		}

		public static void ContractArray(ref long[] lArray, int iLength)
		{
			try
			{
				long[] lCopy = lArray;
				lArray = new long[iLength];
				// Keeps the highest-index slots: shrinking 31 to 11 copies slots 20-30 into 0-10.
				int iPtr = lCopy.Length - iLength;

				for (int i = 0; i < lArray.Length; i++)
				{
					lArray[i] = lCopy[iPtr + i];
				}
			}
			catch
			{ }
		}

		public static void CalcRates()
		{
			if (PRI_bEnable)
			{
				PRI_iPtr++;
				if (PRI_iPtr >= PRI_lMeters.Length)
				{
					PRI_iPtr = 0;
				}

				PRI_lMeters[PRI_iPtr] = OmneConnDetails.GetDataMeters();

				PRI_oRate1.CalcRates();
				PRI_oRate2.CalcRates();
				PRI_oRate3.CalcRates();
			}
		}

		public class DataRate
		{
			private int PRI_iPeriod;
			private double PRI_dRate;
			private DataRateType PRI_oRateType;

			public int Period
			{
				get { return PRI_iPeriod; }
				set { PRI_iPeriod = value; }
			}

			public double LastRate
			{
				get { return PRI_dRate; }
			}

			public DataRate(DataRateType oRateType, int iPeriod)
			{
				PRI_iPeriod = iPeriod;
				PRI_oRateType = oRateType;
			}

			public int GetLowerBound()
			{
				try
				{
					// Example with 31 slots, index 3 and period 5: 3-5=-2 wraps to 29, which is
					// returned only once slot 29 holds a reading.
					int iPtr = PRI_iPtr - PRI_iPeriod;
					if (iPtr < 0)
					{
						iPtr = PRI_lMeters.Length + iPtr;
						if (PRI_lMeters.Length > iPtr)
						{
							if (PRI_lMeters[iPtr] < 0)
							{
								return -1;
							}
							return iPtr;
						}
						return -1;
					}
					return iPtr;
				}
				catch
				{
					return -1;
				}
			}

			public void CalcRates()
			{
				try
				{
					int iEnd;
					int iStart = PRI_iPtr;

					if ((iEnd = GetLowerBound()) == -1)
					{
						return;
					}

					if (OnDataRateChanged != null)
					{
						// The difference of cumulative readings is divided by the period, so the
						// rate is per CalcRates step; nothing is recomputed while there is no
						// subscriber.
						PRI_dRate = (double)(PRI_lMeters[iStart] - PRI_lMeters[iEnd]) / PRI_iPeriod;
						OnDataRateChanged(PRI_oRateType, OMMisc.OMfmtDbl(PRI_dRate, 2) + " ");
					}
				}
				catch
				{ }
			}

			public void Reset()
			{
				if (OnDataRateChanged != null)
				{
					PRI_dRate = 0.0;
					OnDataRateChanged(PRI_oRateType, string.Empty);
				}
			}
		}
	}
}
