namespace Eldeza.CadTableView;

/// <summary>
/// How the text styles of a rebuilt table are named in the drawing.
/// </summary>
public enum TableTextStyleNaming
{
    /// <summary>
    /// A name generated from the style's values, so equal styles share one drawing style.
    /// </summary>
    Generated,

    /// <summary>
    /// The style's name in the table template.
    /// </summary>
    Template,
}
