/*
 * Holds a non-empty array of non-negative straight element lengths, validated by TryCreate, with
 * read access by index. Empty skips the validation to give an instance with no values.
 */
using Prisarix.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal readonly struct StraightElementLengths
{
    private readonly double[] _values;

    // ReSharper disable once UnusedMember.Global
    public static StraightElementLengths Empty => new(Array.Empty<double>());

    private StraightElementLengths(double[] values) => _values = values;

    /// <summary>
    /// Returns false and a default instance for an empty array or one with any value below zero;
    /// zero itself is accepted. The caller's array is stored by reference, so later writes to it
    /// show through.
    /// </summary>
    public static bool TryCreate(double[] values, out StraightElementLengths straightElementLengths)
    {
        Argument.IsNull(values, nameof(values));

        if (values.IsEmpty() || AnyIsNegative(values))
        {
            straightElementLengths = default;
            return false;
        }

        straightElementLengths = new StraightElementLengths(values);
        return true;
    }

    public int Count => _values.Length;

    public double this[int index] => _values[index];

    public bool IsEmpty => _values.IsEmpty();

    private static bool AnyIsNegative(double[] values)
    {
        foreach (var value in values)
        {
            if (value.Less(0))
            {
                return true;
            }
        }

        return false;
    }
}
