/*
 * Two helpers map values between logarithmic and linear power scales.
 */
using System;

namespace DorteRa.RF
{
	internal class Calculations
	{
		private static double dB_to_Linear(double dB)
		{
			//### Liniear = 10*lg(dB)
			double Linear= 10*Math.Log10(dB);
			return Linear;
		}

		private static double Linear_to_dB(double Linear)
		{
			//### dB = 10^(Linear/10)
			double dB = Math.Pow(10,Linear/10);
			return dB;
		}
	}
}
