/*
 * Guards that custom enum values stay within a set of range valid values.
 * ThrowIfThereIsValueOutOfRange stops at the first value missing from RangeValues.Values. It
 * throws the exception that NewValueOutOfRangeException builds, which callers can also create
 * themselves.
 */
using System;
using System.Linq;

using Eldeza.CommonValueObjects;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    internal static class CustomEnumHelper
    {
        internal static void ThrowIfThereIsValueOutOfRange(
            ReadOnlyList<CustomEnumValue> collection,
            RangeValues rangeValues)
        {
            // The collection is a struct, so validity is checked through IsValid rather than a
            // null check.
            ThrowIf.Argument.IsStructNotInitialized(collection.IsValid, nameof(collection));
            ThrowIf.Argument.IsNull(rangeValues, nameof(rangeValues));
            foreach (CustomEnumValue v in collection)
            {
                if (!rangeValues.Values.Contains(v))
                {
                    throw NewValueOutOfRangeException(v);
                }
            }
        }

        internal static InvalidOperationException NewValueOutOfRangeException(CustomEnumValue value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            return new InvalidOperationException($"Custom enum value {value.Value} is out of range valid values");
        }
    }
}
