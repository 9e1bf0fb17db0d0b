/*
 * Immutable set of display texts for the mask editor window: the title, the dependencies header,
 * the expression caption, the watermark, and the add and remove tooltips.
 */
using System;
using Prisarix.Common;
using Prisarix.Common.Guard;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing;

internal sealed class IfcMaskWindowPresentation {

    /// <summary>
    /// All six texts are required. A null argument throws before any property is set, while empty
    /// strings are accepted. The values cannot change after construction.
    /// </summary>
    public IfcMaskWindowPresentation(
        String title,
        String dependenciesHeader,
        String expressionCaption,
        String watermark,
        String addToolTip,
        String removeToolTip) {

        ThrowIf.Argument.IsNull(title, nameof(title));
        ThrowIf.Argument.IsNull(dependenciesHeader, nameof(dependenciesHeader));
        ThrowIf.Argument.IsNull(expressionCaption, nameof(expressionCaption));
        ThrowIf.Argument.IsNull(watermark, nameof(watermark));
        ThrowIf.Argument.IsNull(addToolTip, nameof(addToolTip));
        ThrowIf.Argument.IsNull(removeToolTip, nameof(removeToolTip));

        Title = title;
        DependenciesHeader = dependenciesHeader;
        ExpressionCaption = expressionCaption;
        Watermark = watermark;
        AddToolTip = addToolTip;
        RemoveToolTip = removeToolTip;
    }

    public String Title { get; }

    public String DependenciesHeader { get; }

    public String ExpressionCaption { get; }

    public String Watermark { get; }

    public String AddToolTip { get; }

    public String RemoveToolTip { get; }

}
