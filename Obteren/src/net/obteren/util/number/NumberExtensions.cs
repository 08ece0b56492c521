/*
 * Static helpers for arithmetic on boxed java.lang.Number values, where the result type depends on
 * the operand types. divide and Add test operand types in a fixed order and take the first branch
 * that matches, so a single wider operand decides the kind of arithmetic used. Integral sums are
 * widened to a larger type when the exact value would not fit, and a small BigInteger sum is
 * narrowed back to Integer. convertToBigDecimal serves only Add, while divide converts its
 * operands inline.
 */
using java.math;

namespace net.obteren.util.number
{
    
	using BigDecimal = java.math.BigDecimal;
	using BigInteger = java.math.BigInteger;
	using TRAP = net.obteren.env.TRAP;
	using IKVM.Runtime;
	using System.Runtime.CompilerServices;

    
	/// <summary>A set of routines to make the Math library work better with Numbers.</summary>
	public sealed class NumberExtensions : System.Object
	{
		/// <summary>
		/// These four bounds, held as BigInteger, let Add compare an exact BigInteger sum against
		/// the int and long ranges without overflow.
		/// </summary>
		private static BigInteger bi_MAX_INTEGER = BigInteger.valueOf(System.Int32.MaxValue);

		private static BigInteger bi_MIN_INTEGER = BigInteger.valueOf(System.Int32.MinValue);
		private static BigInteger bi_MAX_LONG = BigInteger.valueOf(System.Int64.MaxValue);
		private static BigInteger bi_MIN_LONG = BigInteger.valueOf(System.Int64.MinValue);
		
		/// <summary>
		/// The private constructor means the class is used only through its static methods.
		/// </summary>
		private NumberExtensions()
		{
		}

		/// <summary>Converts an object to a BigDecimal. Passed in value must be a Number type.</summary>
		/// <param name="newValue">The number to convert.</param>
		/// <returns>The converted value.</returns>
		private static BigDecimal convertToBigDecimal(java.lang.Number newValue)
		{
			// A BigInteger converts exactly, and so does any integral type because its long value
			// is exact.
			if (newValue is BigInteger)
			{
                return new BigDecimal((BigInteger)newValue);
			}
			if ((newValue is java.lang.Long) || (newValue is java.lang.Integer) || (newValue is java.lang.Short) || (newValue is java.lang.Byte))
			{
				return BigDecimal.valueOf(newValue.longValue());
			}
			
			// BigDecimal.valueOf(double) goes through the double's shortest decimal string, so 0.1
			// becomes exactly 0.1 here. divide, by contrast, uses new BigDecimal(double) and keeps
			// the full binary expansion.
			return BigDecimal.valueOf(newValue.doubleValue());
		}
        
		/// <summary>
		/// Perform a division division - for example, implicit dividing of ints or longs, decimal division.
		/// When called from an ECMA script engine, the numerator and denominator may be in floating point
		/// format even though the corresponding integer value can be correctly represented using an integer.
		/// This method exists to try to perform the division using ints as much as possible to avoid unexpected
		/// side effects.
		/// </summary>
		/// <param name="numerator">The numerator of the division.</param>
		/// <param name="denominator">The denominator of the division.</param>
		/// <returns>The quotient of the division.</returns>
		public static java.lang.Number divide(java.lang.Number numerator, java.lang.Number denominator)
		{
            // Any big operand moves both operands to BigDecimal. A non-terminating quotient such
            // as 1/3 is rounded to DECIMAL128 precision.
            if (numerator is BigDecimal || denominator is BigDecimal || numerator is BigInteger || denominator is BigInteger) {
                TRAP.trap();
                if (!(numerator is BigDecimal)) {
                    if (numerator is BigInteger) {
                        numerator = new BigDecimal((BigInteger) numerator);
                    } else if (!(numerator is java.lang.Double) && !(numerator is java.lang.Float)) {
                        if (!(numerator is java.lang.Long) && !(numerator is java.lang.Integer) && !(numerator is java.lang.Short) && !(numerator is java.lang.Byte)) {
                            // Number types that are neither floating nor the four integral boxes
                            // fall back to their double value.
                            numerator = new BigDecimal(numerator.doubleValue());
                        } else {
                            numerator = new BigDecimal(numerator.longValue());
                        }
                    } else {
                        // new BigDecimal(double) keeps the exact binary value, so 0.1 becomes
                        // 0.1000000000000000055511151231257827….
                        numerator = new BigDecimal(numerator.doubleValue());
                    }
                }

                if (!(denominator is BigDecimal)) {
                    if (denominator is BigInteger) {
                        denominator = new BigDecimal((BigInteger) denominator);
                    } else if (!(denominator is java.lang.Double) && !(denominator is java.lang.Float)) {
                        if (!(denominator is java.lang.Long) && !(denominator is java.lang.Integer) && !(denominator is java.lang.Short) && !(denominator is java.lang.Byte)) {
                            denominator = new BigDecimal(denominator.doubleValue());
                        } else {
                            denominator = new BigDecimal(denominator.longValue());
                        }
                    } else {
                        denominator = new BigDecimal(denominator.doubleValue());
                    }
                }

                // A zero denominator makes BigDecimal.divide throw ArithmeticException here.
                return ((BigDecimal) numerator).divide((BigDecimal) denominator, MathContext.DECIMAL128);
            }

		    // Either operand being Double or Float gives floating division, so 7 / 2.0 yields 3.5.
		    // Division by zero yields infinity or NaN rather than an exception.
		    if (numerator is java.lang.Double || denominator is java.lang.Double) {
		        return java.lang.Double.valueOf(numerator.doubleValue() / denominator.doubleValue());
		    }

		    if (numerator is java.lang.Float || denominator is java.lang.Float) {
		        return java.lang.Double.valueOf(numerator.doubleValue() / denominator.doubleValue());
		    }

		    if ((numerator is java.lang.Long) || (denominator is java.lang.Long))
		    {
		        long numeratorVal = numerator.longValue();
		        long denominatorVal = denominator.longValue();
		        long value;
		        // Dividing long.MinValue by -1 raises an exception in C#, so -1 is handled by
		        // negation, which wraps instead. Other denominators truncate toward zero: 7 / 2 is
		        // 3 and -7 / 2 is -3. A zero denominator throws.
		        if (denominatorVal == -1L)
		            value = -numeratorVal;
		        else
		            value = numeratorVal / denominatorVal;
		        return java.lang.Long.valueOf(value);
		    }

		    if ((numerator is java.lang.Integer) || (denominator is java.lang.Integer))
		    {
		        // Integer, Short and Byte operands are all widened to long, and every one of these
		        // branches returns a Long, never the narrower type.
		        long numeratorVal = numerator.longValue();
		        long denominatorVal = denominator.longValue();
		        long value;
		        if (denominatorVal == -1L)
		            value = -numeratorVal;
		        else
		            value = numeratorVal / denominatorVal;
		        return java.lang.Long.valueOf(value);
		    }

		    if ((numerator is java.lang.Short) || (denominator is java.lang.Short))
		    {
		        long numeratorVal = numerator.longValue();
		        long denominatorVal = denominator.longValue();
		        long value;
		        if (denominatorVal == -1L)
		            value = -numeratorVal;
		        else
		            value = numeratorVal / denominatorVal;
		        return java.lang.Long.valueOf(value);
		    }

		    if ((numerator is java.lang.Byte) || (denominator is java.lang.Byte))
		    {
		        long numeratorVal = numerator.longValue();
		        long denominatorVal = denominator.longValue();
		        long value;
		        if (denominatorVal == -1L)
		            value = -numeratorVal;
		        else
		            value = numeratorVal / denominatorVal;
		        return java.lang.Long.valueOf(value);
		    }

		    TRAP.trap();
		    // Only Number subclasses outside every earlier branch reach this point, and they are
		    // divided as doubles.
		    return java.lang.Double.valueOf(numerator.doubleValue() / denominator.doubleValue());
		}

        /// <summary>Adds two numbers together and returns the the result. </summary>
        /// <param name="n1">The first number for the addition.</param>
        /// <param name="n2">The second number for the addition.</param>
        /// <returns>The sum of the two numbers.</returns>
        public static java.lang.Number Add(java.lang.Number n1, java.lang.Number n2)
        {
            if (n1 is BigDecimal || n2 is BigDecimal)
            {
                if (!(n1 is BigDecimal))
                    n1 = convertToBigDecimal(n1);

                if (!(n2 is BigDecimal))
                    n2 = convertToBigDecimal(n2);


                // The sum is exact in BigDecimal but is returned as a Double, so digits beyond
                // double precision are dropped.
                return java.lang.Double.valueOf(((BigDecimal) n1).add((BigDecimal) n2).doubleValue());
            }

            if (n1 is java.lang.Double || n2 is java.lang.Double)
                return java.lang.Double.valueOf(n1.doubleValue() + n2.doubleValue());

            TRAP.trap(n1 is java.lang.Float || n2 is java.lang.Float);
            // Double was tested first, so this branch is reached only when Float is the widest
            // floating operand, and it returns a Float.
            if (n1 is java.lang.Float || n2 is java.lang.Float)
                return java.lang.Float.valueOf(n1.floatValue() + n2.floatValue());

            if (n1 is BigInteger || n2 is BigInteger)
            {
                TRAP.trap();
                if (!(n1 is BigInteger))
                {
                    TRAP.trap();
                    n1 = BigInteger.valueOf(n1.longValue());
                }
                if (!(n2 is BigInteger))
                {
                    TRAP.trap();
                    n2 = BigInteger.valueOf(n2.longValue());
                }
                BigInteger bigSum = ((BigInteger) n1).add((BigInteger) n2);
                // A BigInteger sum within the int range, bounds included, is narrowed to Integer.
                // For example, BigInteger 5 plus Integer 3 returns Integer 8, while a larger sum
                // stays a BigInteger.
                if ((bi_MIN_INTEGER.compareTo(bigSum) <= 0) && (bigSum.compareTo(bi_MAX_INTEGER) <= 0)) {
                    TRAP.trap();
                    return java.lang.Integer.valueOf(bigSum.intValue());
                }

                TRAP.trap();
                return bigSum;
            }

            if (n1 is java.lang.Long || n2 is java.lang.Long)
            {
                TRAP.trap();
                // The exact sum is built in BigInteger first. For example, long.MaxValue + 1 is
                // returned as BigInteger 9223372036854775808 instead of wrapping to a negative
                // long.
                BigInteger tempBi = BigInteger.valueOf(n1.longValue()).add(BigInteger.valueOf(n2.longValue()));
                if ((bi_MIN_LONG.compareTo(tempBi) <= 0) && (tempBi.compareTo(bi_MAX_LONG) <= 0)) {
                    TRAP.trap();
                    return java.lang.Long.valueOf(n1.longValue() + n2.longValue());
                }

                TRAP.trap();
                return tempBi;
            }

            if (n1 is java.lang.Integer || n2 is java.lang.Integer)
            {
                long tempLong = n1.longValue() + n2.longValue();
                // A sum strictly inside the int range comes back as an Integer, so 10 + 20 gives
                // Integer 30. Anything else is returned as a Long.
                if ((System.Int32.MinValue < tempLong) && (tempLong < System.Int32.MaxValue))
                    return java.lang.Integer.valueOf((int)tempLong);

                TRAP.trap();
                return java.lang.Long.valueOf(tempLong);
            }

            if (n1 is java.lang.Short || n2 is java.lang.Short)
            {
                int tempInt = n1.intValue() + n2.intValue();
                // A sum strictly inside the short range stays a Short, and anything else becomes
                // an Integer.
                if ((System.Int16.MinValue < tempInt) && (tempInt < System.Int16.MaxValue))
                    return java.lang.Short.valueOf((short)tempInt);

                return java.lang.Integer.valueOf(tempInt);
            }

            // This branch needs both operands to be Byte, so by this point any mix that reaches it
            // has no Integer, Long or Short operand.
            if ((n1 is java.lang.Byte) && (n2 is java.lang.Byte))
            {
                int tempInt = n1.intValue() + n2.intValue();
                if ((System.SByte.MinValue < tempInt) && (tempInt < System.SByte.MaxValue))
                    return java.lang.Byte.valueOf((byte)tempInt);

                TRAP.trap();
                return java.lang.Short.valueOf((short)tempInt);
            }

            // Number subclasses not matched above are checked for a fractional part through float.
            // If neither has one, they are added as longs.
            if ((n1.floatValue() - n1.longValue()) == 0f &&
                (n2.floatValue() - n2.longValue()) == 0f)
            {
                TRAP.trap();
                return java.lang.Long.valueOf(n1.longValue() + n2.longValue());
            }

            // Otherwise the numbers are added as doubles.
            return java.lang.Double.valueOf(n1.doubleValue() + n2.doubleValue());
        }
	}
}
