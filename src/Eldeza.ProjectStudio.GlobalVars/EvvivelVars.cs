using Prisarix.Common.Guard;

namespace Eldeza.ProjectStudio.GlobalVars;

/// <summary>
/// Values of the product shared by its parts.
/// </summary>
public static class EvvivelVars
{
    /// <summary>
    /// The major part of the product's version, read from the product's assembly.
    /// </summary>
    public static int VentMajorVersion
    {
        get
        {
            var version = typeof(EvvivelVars).Assembly.GetName().Version;
            Guard.ThrowIf.Variable.IsNull(version);
            return version.Major;
        }
    }
}
