/*
 * Orders colors by hue, then saturation, then brightness, each ascending, so a sorted list keeps
 * similar hues together. If reading a component throws, the exception is logged and the pair
 * counts as equal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace com.welteno.gallero
{
	public class ColorComparer : IComparer<Color>
	{
		public int Compare(Color oColX, Color oColY)
		{
			try
			{
				float fHueX, fHueY;
				float fSatX = oColX.GetSaturation();
				float fSatY = oColY.GetSaturation();
				fHueX = oColX.GetHue();
				fHueY = oColY.GetHue();
				float fBrightX = oColX.GetBrightness();
				float fBrightY = oColY.GetBrightness();

				// For example, hue 120 against hue 240 returns -1 before saturation or brightness
				// are read.
				if (fHueX < fHueY)
				{
					return -1;
				}
				if (fHueX > fHueY)
				{
					return 1;
				}
				if (fSatX < fSatY)
				{
					return -1;
				}
				if (fSatX > fSatY)
				{
					return 1;
				}
				if (fBrightX < fBrightY)
				{
					return -1;
				}
				if (fBrightX > fBrightY)
				{
					return 1;
				}
				return 0;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return 0;
			}
		}
	}
}
