using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

/// <summary>
/// Orders lengths ascending and puts null after every value, with values within Length.Epsilon
/// comparing as equal.
/// </summary>
public sealed class NullableLengthComparer : IComparer<Length?>
{
    public int Compare( Length? x, Length? y )
    {
        if ( x is null && y is null )
        {
            return 0;
        }

        if ( x is null )
        {
            return 1;
        }

        if ( y is null )
        {
            return -1;
        }

        // Если y меньше x, но больше x - epsilon, то мы считаем x == y и порядок менять не нужно.
        if ( x.Value.GreaterThan( y.Value, Length.Epsilon ) )
        {
            return 1;
        }

        // Если x меньше y, но больше y - epsilon, то мы считаем x == y и порядок менять не нужно.
        if ( y.Value.GreaterThan( x.Value, Length.Epsilon ) )
        {
            return -1;
        }

        return 0;
    }
}
