// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a line weight of an entity or layer.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A line weight value with the mode it is given in.
    /// </summary>
    public readonly record struct LineWeight(LineWeightValue Value, LineWeightMode Mode);
}
