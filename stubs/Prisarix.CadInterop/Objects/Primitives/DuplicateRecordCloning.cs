// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what a clone into another database does with a record whose name is taken.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// How a cloned named record meets a record of the same name in the destination.
    /// </summary>
    public enum DuplicateRecordCloning
    {
        /// <summary>The destination's record is kept and the clone maps to it.</summary>
        Ignore,

        /// <summary>The destination's record takes the cloned record's properties.</summary>
        Replace
    }
}
