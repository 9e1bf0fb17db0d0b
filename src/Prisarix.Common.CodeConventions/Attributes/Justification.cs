namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Why a code-analysis rule is listed as not applied.
/// </summary>
public enum Justification
{
    /// <summary>
    /// The rule goes against a code convention of the project.
    /// </summary>
    CodeConvention
}
