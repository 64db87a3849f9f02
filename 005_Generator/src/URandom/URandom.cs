/*
 * Turns uniform random numbers into draws from other distributions. The exponential, normal and
 * power-law helpers map one given uniform value through an inverse or transformed cumulative
 * function. The gamma and Poisson helpers draw as many values as they need from a passed
 * MersenneTwister, using repeated products for small parameters and rejection loops for large
 * ones. NormalDistribution pairs a rational-approximation CDF with an inverse CDF whose estimate
 * is refined once by calling that CDF.
 */
using System;
using NPack;

namespace URandom {
	public static class ExponentialDistribution
	{	
		/// <summary>
		/// Inverse CDF -ln(1 - randx) / lambda: randx 0.5 with lambda 2 gives about 0.3466, randx 0
		/// gives 0, and randx near 1 grows without bound.
		/// </summary>
		public static float Normalize (float randx, float lambda){
			return Convert.ToSingle(System.Math.Log(1f - randx)/(-lambda));
		}
	}
}

namespace URandom {
	public static class GammaDistribution
		{


		/// <summary>
		/// ia below 1 throws; ia from 1 to 5 takes minus the log of a product of ia uniforms, which
		/// is a sum of ia exponential draws; ia of 6 and above uses the rejection loop.
		/// </summary>
		public static float Normalize(ref MersenneTwister _rand, int ia) {
			if (ia < 1)
			{
				throw new ArgumentException("Error in Gamma Distribution. Argument ia should be an integer > 1");
			}
			int j;
			float am,e,s,v1,v2,x,y;
			
			if (ia < 6) {
				x=1.0f;
				for (j=1;j<=ia;j++) x *= _rand.NextSingle(true);                
				x = (float)(-System.Math.Log(x));
			}
			else {
				// Rejection loop: a point (v1, v2) inside the unit circle gives the ratio y, the
				// candidate x = s*y + am must be positive, and it is kept only when a fresh
				// uniform does not exceed the acceptance ratio e.
				do {
					do {
						do {
							v1=_rand.NextSingle(true);
							v2=2.0f*_rand.NextSingle(true)-1.0f;
						} while (v1*v1+v2*v2 > 1.0f);
						y=v2/v1;
						am=ia-1;
						s=(float)System.Math.Sqrt(2.0*am+1.0);
						x=s*y+am;					
					} while (x <= 0.0f);
					e=(float)((1.0f+y*y)*System.Math.Exp(am*System.Math.Log(x/am)-s*y));
				} while (_rand.NextSingle(true) > e);
			}
			return x;
		}
	} 
} 

namespace URandom {
	public static class NormalDistribution {
		/// <summary>
		/// Works in three ranges of |u| after NaN and infinity are handled. Up to 0.46875*sqrt2
		/// (about 0.663), a rational function of u is added to 0.5, so u = 0 gives exactly 0.5. Up
		/// to 4, and beyond 4, a rational approximation is scaled by exp(-u*u/2)/2 to give the tail
		/// area a. That area is returned for negative u and subtracted from 1 for positive u.
		/// </summary>
		public static double StdNormalCDF(double u)        // for a x drawn from N(0,1)
        {
            double sqrt2 = 1.4142135623730951;
            double a, b;
            double[] P2Na = new double[5] { 0.0116111066365377, 0.3951404679838207, 28.46603853776254, 188.742618842651, 3209.377589138469 };
            double[] P2Nb = new double[5] { 0.1767766952966369, 8.34431643857962, 172.5514762600375, 1813.893686502485, 8044.716608901563 };
            double[] P2Nc = new double[9] { 2.1531153547440383E-08, 0.5641884969886701, 8.883149794388377, 66.11919063714163, 298.6351381974001, 881.952221241769, 1712.0476126340707, 2051.0783778260716, 1230.3393547979972 };
            double[] P2Nd = new double[9] { 1.0, 15.744926110709835, 117.6939508913125, 537.1811018620099, 1621.3895745666903, 3290.7992357334597, 4362.619090143247, 3439.3676741437216, 1230.3393548037495 };
            double[] P2Ne = new double[6] { 0.016315387137302097, 0.30532663496123236, 0.36034489994980445, 0.12578172611122926, 0.016083785148742275, 0.0006587491615298378 };
            double[] P2Nf = new double[6] { 1.0, 2.568520192289822, 1.8729528499234604, 0.5279051029514285, 0.06051834131244132, 0.0023352049762686918 };
            //direct port of the function erfc1 in netlabs special function library

            if (double.IsNaN(u))
                return (double.NaN);
            if (double.IsInfinity(u))
                return (u < 0.0) ? 0.0 : 1.0;
            a = Math.Abs(u);
            if (a <= 0.46875 * sqrt2)
            {
                b = a * a;
                a = u * ((((P2Na[0] * b + P2Na[1]) * b + P2Na[2]) * b + P2Na[3]) * b + P2Na[4]) /
                       ((((P2Nb[0] * b + P2Nb[1]) * b + P2Nb[2]) * b + P2Nb[3]) * b + P2Nb[4]);
                return (0.5 + a);
            }
            b = Math.Exp(-a * a / 2.0) / 2.0;
            if (a <= 4.0)
            {
                a = a / sqrt2;
                a = ((((((((P2Nc[0] * a + P2Nc[1]) * a + P2Nc[2]) * a + P2Nc[3]) * a + P2Nc[4]) * a + P2Nc[5])
                         * a + P2Nc[6]) * a + P2Nc[7]) * a + P2Nc[8]) / ((((((((P2Nd[0] * a + P2Nd[1]) * a + P2Nd[2]) * a + P2Nd[3])
                         * a + P2Nd[4]) * a + P2Nd[5]) * a + P2Nd[6]) * a + P2Nd[7]) * a + P2Nd[8]);
                a = b * a;
            }
            else
            {
                b = b * sqrt2 / a;
                a = 2.0 / (a * a);
                a = a * (((((P2Ne[0] * a + P2Ne[1]) * a + P2Ne[2]) * a + P2Ne[3]) * a + P2Ne[4]) * a + P2Ne[5]) /
                        (((((P2Nf[0] * a + P2Nf[1]) * a + P2Nf[2]) * a + P2Nf[3]) * a + P2Nf[4]) * a + P2Nf[5]);
                a = b * (0.5641895835477563 - a);
            }
            return ((u < 0.0) ? a : 1 - a);

        }

        /// <summary>
        /// Returns NaN outside [0, 1], -infinity at 0 and +infinity at 1. dt folds p onto the lower
        /// tail: above 0.02425 the central rational formula in (dt - 0.5) is used, otherwise the
        /// tail formula in sqrt(-2 ln dt). The estimate is corrected once from the error
        /// StdNormalCDF(pstar) - dt, and the sign is flipped for p above 0.5. For p = 0.5, pstar is
        /// 0, the error is 0 and the result is 0.
        /// </summary>
        public static double StdNormalINV(double p)
        {
            // this algorithm is supposedly precise to 1 in 2^23 with one iteration of newtons method applied
            double[] a = new double[6] { -39.69683028665376, 220.9460984245205, -275.9285104469687, 138.357751867269, -30.66479806614716, 2.506628277459239 };
            double[] b = new double[5] { -54.47609879822406, 161.5858368580409, -155.6989798598866, 66.80131188771972, -13.28068155288572 };
            double[] c = new double[6] { -0.007784894002430293, -0.3223964580411365, -2.400758277161838, -2.549732539343734, 4.374664141464968, 2.938163982698783 };
            double[] d = new double[4] { 0.007784695709041462, 0.3224671290700398, 2.445134137142996, 3.754408661907416 };

            if (double.IsNaN(p) || p > 1.0 || p < 0.0)
                return double.NaN;
            if (p == 0.0)
                return double.NegativeInfinity;
            if (p == 1.0)
                return double.PositiveInfinity;
            double dt = (p < (1 - p)) ? p : 1 - p;
            double pstar;
            if (dt > 0.02425)
            {
                pstar = dt - 0.5;
                double r = pstar * pstar;
                pstar = pstar * (((((a[0] * r + a[1]) * r + a[2]) * r + a[3]) * r + a[4]) * r + a[5]) / (((((b[0] * r + b[1]) * r + b[2]) * r + b[3]) * r + b[4]) * r + 1);
            }
            else
            {
                double r = Math.Sqrt(-2.0 * Math.Log(dt));
                pstar = (((((c[0] * r + c[1]) * r + c[2]) * r + c[3]) * r + c[4]) * r + c[5]) / ((((d[0] * r + d[1]) * r + d[2]) * r + d[3]) * r + 1);
            }
            double e = StdNormalCDF(pstar) - dt;
            double u = e * 2.506628274631 * Math.Exp(pstar * pstar / 2.0);
            pstar -= u / (1 + (pstar * u / 2.0));
            return ((p > 0.5) ? -pstar : pstar);
        }
		/// <summary>
		/// Maps rn through the inverse normal CDF, divides by temperature and applies the logistic
		/// function, so results lie between 0 and 1. rn 0.5 gives 0.5, rn 0 gives 0 and rn 1 gives
		/// 1, and a larger temperature pulls results toward 0.5.
		/// </summary>
		public static double Normalize(double rn, float temperature) {
			double val=StdNormalINV(rn);
			val/=temperature;
			val=1.0/(1+Math.Exp(-val));
			return val;
		}
			
	}	
}
namespace URandom
{
	public static class PoissonDistribution
	{		
		public static float Normalize (ref MersenneTwister _rand, float xm){
            // oldm is a local set to -1, so the xm != oldm branches always run and g is computed
            // on every call.
            double sq = -1d, alxm = -1d, g = -1d, oldm = -1d;
            double t;
			double x;
			double em;
            // Below 12, counts how many uniforms can be multiplied before the product falls to
            // exp(-xm) or below; with xm = 1, g is about 0.368, and draws of 0.5 then 0.6 give
            // products 0.5 and 0.3, returning 1.
            if (xm < 12.0)
            {
                if (xm != oldm)
                {
                    oldm = xm;
                    g = Math.Exp(-xm);
                }
                em = -1.0;
                t = 1.0;
                do
                {
                    em += 1.0;
                    t *= _rand.NextSingle(true);
                } while (t > g);
            }

            else
            {			
                if (xm != oldm)
                {
                    oldm = xm;
                    sq = Math.Sqrt(2.0 * xm);
                    alxm = Math.Log(xm);
                    g = xm * alxm - SpecialFunctions.gammln(xm + 1.0f);
                }
                // From 12 up, uses rejection sampling. y = tan(pi*u) spreads candidates em = sq*y
                // + xm around xm, and negative candidates are redrawn. em is floored to an integer
                // and kept when a fresh uniform does not exceed t, which is built from
                // SpecialFunctions.gammln results.
                do
                {
                    double y;
                    do
                    {																		
                        y = Math.Tan(Math.PI * _rand.NextSingle(true));
                        em = sq * y + xm;
                    } while (em < 0.0);
                    em = Math.Floor(em);
                    t = 0.9 * (1.0 + y * y) * Math.Exp(em * alxm - SpecialFunctions.gammln(em + 1.0) - g);
                } while (_rand.NextSingle(true) > t);
            }
			return (float)em;
		}
	}
}

namespace URandom {
	public static class PowerLaw {
		/// <summary>
		/// Inverse CDF of a density proportional to x^t on [min, max]: x = 0 returns min and x = 1
		/// returns max. For t = 1, min 0, max 2 and x 0.25, the inner value is 4*0.25 = 1 and its
		/// square root gives 1.
		/// </summary>
		public static double Normalize(float x, float t, float min, float max) {
			return (Math.Pow( (Math.Pow(max, (t+1))-Math.Pow(min, (t+1))) * x + Math.Pow(min, (t+1)), 1f/(t+1)));
		}
	}
}
