/*
 * Gives ParametricGraphicState properties a text-only view. Both the editable and the read-only
 * request produce a TextBlockEditor that shows the value through
 * ParametricGraphicStateToStringConverter, so the grid offers no control that changes it.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class ParametricGraphicStateEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        return type == typeof(ParametricGraphicState);
    }

    /// <summary>
    /// Checks both arguments with ThrowIfNull, which the read-only method skips even though neither
    /// method uses them, and then delegates, so an editable property still gets the text block.
    /// </summary>
    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
    {
        type.ThrowIfNull();
        propertyDescription.ThrowIfNull();

        return ResolveReadOnlyEditor(type, propertyDescription);
    }

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new TextBlockEditor(new ParametricGraphicStateToStringConverter(), null);
}
