using Eldeza.DataEnum;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// File extensions.
/// </summary>
[DataEnum(dictIdString: "D7AC5EFA-8C87-40E2-8586-BA83623B3FB4")]
public enum FileExtensions
{
    /// <summary>
    /// All.
    /// </summary>
    [DataEnumConstantName(0)]
    All = 0,
    
    /// <summary>
    /// Dwg.
    /// </summary>
    [DataEnumConstantName(1)]
    Dwg = 1,
    
    /// <summary>
    /// Dotx.
    /// </summary>
    [DataEnumConstantName(2)]
    Dotx = 2
}
