// Stand-in for NPack's MersenneTwister (a pseudo-random number library): the MT19937 generator of Matsumoto and
// Nishimura, seeded as in the reference init_genrand; NextSingle(true), the only form called, gives a 53-bit
// value in [0, 1] as a float.
namespace NPack
{
	public class MersenneTwister
	{
		const int N = 624;
		const int M = 397;
		const uint MatrixA = 0x9908b0df;
		const uint UpperMask = 0x80000000;
		const uint LowerMask = 0x7fffffff;
		const double InverseOnePlus53BitsOf1s = 1.0 / 9007199254740991.0;

		uint[] mt = new uint[N];
		int mti;

		public MersenneTwister(int seed)
		{
			mt[0] = (uint)seed;
			for (mti = 1; mti < N; mti++)
				mt[mti] = 1812433253u * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + (uint)mti;
		}

		public float NextSingle(bool includeOne)
		{
			ulong a = genrand_int32() >> 5;
			ulong b = genrand_int32() >> 6;
			return (float)((a * 67108864.0 + b) * InverseOnePlus53BitsOf1s);
		}

		uint genrand_int32()
		{
			uint y;
			if (mti >= N)
			{
				int kk;
				for (kk = 0; kk < N - M; kk++)
				{
					y = (mt[kk] & UpperMask) | (mt[kk + 1] & LowerMask);
					mt[kk] = mt[kk + M] ^ (y >> 1) ^ ((y & 1) * MatrixA);
				}
				for (; kk < N - 1; kk++)
				{
					y = (mt[kk] & UpperMask) | (mt[kk + 1] & LowerMask);
					mt[kk] = mt[kk + (M - N)] ^ (y >> 1) ^ ((y & 1) * MatrixA);
				}
				y = (mt[N - 1] & UpperMask) | (mt[0] & LowerMask);
				mt[N - 1] = mt[M - 1] ^ (y >> 1) ^ ((y & 1) * MatrixA);
				mti = 0;
			}
			y = mt[mti++];
			y ^= y >> 11;
			y ^= (y << 7) & 0x9d2c5680;
			y ^= (y << 15) & 0xefc60000;
			y ^= y >> 18;
			return y;
		}
	}
}
