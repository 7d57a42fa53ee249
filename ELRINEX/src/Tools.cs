/*
 * Reports whether a boxed signed number is below zero. Decimal, unsigned types, non-numeric
 * objects and null all yield false.
 */
using System;

namespace ELRINEX
{
	static class Tools
	{
		public static bool IsNegative(Object n)
		{
			if (n is SByte) if ((SByte) n < 0) return true;
			if (n is Int16) if ((Int16) n < 0) return true;
			if (n is Int32) if ((Int32) n < 0) return true;
			if (n is Int64) if ((Int64) n < 0) return true;
			// NaN compares false with zero, so a NaN Single or Double is reported as not negative.
			if (n is Single) if ((Single) n < 0) return true;
			if (n is Double) if ((Double) n < 0) return true;

			return false;
		}	
	}
}
