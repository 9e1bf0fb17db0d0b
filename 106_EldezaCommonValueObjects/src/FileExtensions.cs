using Eldeza.DataEnum;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// File extensions.
/// </summary>
[DataEnum]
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
