using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Defaults applied to documentation sets, sheets and stamps when no explicit value is provided.
/// </summary>
internal static class DocumentationSheetDefaults
{
    /// <summary>
    /// Positive scale of 1.0, which leaves documents unscaled.
    /// </summary>
    public static readonly PositiveScalar DocumentScale = ValueObjectsAccess.PositiveScalar.CreateOrThrow(1.0);
}
