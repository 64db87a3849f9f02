// Stand-in for the special functions of the URandom package (random distributions for Unity): gammln, the natural
// log of the gamma function by the Lanczos approximation (as in Numerical Recipes), for x > 0.
using System;

namespace URandom
{
	public static class SpecialFunctions
	{
		static readonly double[] cof = { 76.18009172947146, -86.50532032941677, 24.01409824083091, -1.231739572450155, 0.1208650973866179e-2, -0.5395239384953e-5 };

		public static double gammln(double xx)
		{
			double x = xx;
			double y = xx;
			double tmp = x + 5.5;
			tmp -= (x + 0.5) * Math.Log(tmp);
			double ser = 1.000000000190015;
			for (int j = 0; j < 6; j++)
				ser += cof[j] / ++y;
			return -tmp + Math.Log(2.5066282746310005 * ser / x);
		}
	}
}
