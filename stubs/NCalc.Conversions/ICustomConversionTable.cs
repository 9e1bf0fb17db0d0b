// Stands in for the custom conversion table of the NCalc build the expression evaluator was written
// against; CoreCLR-NCalc has none. No member of it is called in the build.
namespace NCalc
{
    /// <summary>
    /// The conversions between value types an expression may apply, beside NCalc's own.
    /// </summary>
    public interface ICustomConversionTable
    {
    }
}
