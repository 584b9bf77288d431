using System;
using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// Converts colours between RGB and hue/saturation/lightness, each of H, S and L in 0..1.
    /// </summary>
    public static class RGBHSL
    {
        public struct HSL
        {
            public double H;
            public double S;
            public double L;
        }

        public static HSL RGB_to_HSL(Color oColor)
        {
            HSL oHsl = new HSL();
            double dR = oColor.R / 255.0, dG = oColor.G / 255.0, dB = oColor.B / 255.0;
            double dMax = Math.Max(dR, Math.Max(dG, dB));
            double dMin = Math.Min(dR, Math.Min(dG, dB));
            oHsl.L = (dMax + dMin) / 2.0;
            if (dMax == dMin)
            {
                return oHsl;
            }
            double dDelta = dMax - dMin;
            oHsl.S = oHsl.L > 0.5 ? dDelta / (2.0 - dMax - dMin) : dDelta / (dMax + dMin);
            if (dMax == dR)
            {
                oHsl.H = (dG - dB) / dDelta + (dG < dB ? 6.0 : 0.0);
            }
            else if (dMax == dG)
            {
                oHsl.H = (dB - dR) / dDelta + 2.0;
            }
            else
            {
                oHsl.H = (dR - dG) / dDelta + 4.0;
            }
            oHsl.H /= 6.0;
            return oHsl;
        }

        public static Color HSL_to_RGB(HSL oHsl)
        {
            double dL = Clamp(oHsl.L), dS = Clamp(oHsl.S), dH = Clamp(oHsl.H);
            if (dS == 0)
            {
                int iGray = (int)Math.Round(dL * 255);
                return Color.FromArgb(iGray, iGray, iGray);
            }
            double dQ = dL < 0.5 ? dL * (1 + dS) : dL + dS - dL * dS;
            double dP = 2 * dL - dQ;
            return Color.FromArgb((int)Math.Round(HueToRGB(dP, dQ, dH + 1.0 / 3) * 255),
                                  (int)Math.Round(HueToRGB(dP, dQ, dH) * 255),
                                  (int)Math.Round(HueToRGB(dP, dQ, dH - 1.0 / 3) * 255));
        }

        /// <summary>
        /// The colour with its lightness set to dLightness (0 black, 1 white).
        /// </summary>
        public static Color SetBrightness(Color oColor, double dLightness)
        {
            HSL oHsl = RGB_to_HSL(oColor);
            oHsl.L = dLightness;
            return HSL_to_RGB(oHsl);
        }

        /// <summary>
        /// The colour with its lightness multiplied by dFactor, e.g. 0.5 halves it and 1.1 lightens
        /// it a little; the result is kept within 0..1.
        /// </summary>
        public static Color ModifyBrightness(Color oColor, double dFactor)
        {
            HSL oHsl = RGB_to_HSL(oColor);
            oHsl.L *= dFactor;
            return HSL_to_RGB(oHsl);
        }

        private static double HueToRGB(double dP, double dQ, double dT)
        {
            if (dT < 0) dT += 1;
            if (dT > 1) dT -= 1;
            if (dT < 1.0 / 6) return dP + (dQ - dP) * 6 * dT;
            if (dT < 1.0 / 2) return dQ;
            if (dT < 2.0 / 3) return dP + (dQ - dP) * (2.0 / 3 - dT) * 6;
            return dP;
        }

        private static double Clamp(double dValue)
        {
            return dValue < 0 ? 0 : (dValue > 1 ? 1 : dValue);
        }
    }
}
