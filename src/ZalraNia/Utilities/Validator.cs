using System;
using ZalraNia.Localization;

namespace ZalraNia.Utilities
{
    /// <summary>
    /// Simple argument validator that can be used to validate parameters at the beginning
    /// of a function's definition.
    /// This allows us to check the parameters independently of the actual functional code.
    /// </summary>
    internal class Validator
    {
        internal static void IsParamNotNull(string parameterName, object valueToCheck)
        {
            if (valueToCheck == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        internal static void IsStringNotNullOrEmpty(string parameterName, string valueToCheck)
        {
            // An empty string also throws ArgumentNullException rather than ArgumentException, so
            // null and empty are reported the same way.
            if (string.IsNullOrEmpty(valueToCheck))
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        internal static void ChkValueInRange(string paramName, int lowerLimit, int upperLimit, int valToCheck)
        {
            // Both limits are inclusive: with 1 and 10, values 1 and 10 pass, while 0 and 11
            // throw. If lowerLimit exceeds upperLimit, every value throws.
            if ((valToCheck > upperLimit) || (valToCheck < lowerLimit))
            {
                throw new ArgumentOutOfRangeException(paramName, valToCheck, 
                    string.Format(LocalizedResources.ValueNotInRange, lowerLimit, upperLimit));
            }
        }

        internal static void IsValueGreater(string paramName, int lowerlimit, int valToCheck)
        {
            // A value equal to lowerlimit passes; only smaller values throw.
            if (valToCheck < lowerlimit)
            {
                throw new ArgumentOutOfRangeException(paramName, valToCheck, 
                    string.Format(LocalizedResources.ValueLessThanLimit, lowerlimit));
            }
        }
    }
}
