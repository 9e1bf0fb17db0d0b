/*
 * Chooses editors for NullableWrapperOfStruct<DateTime> properties. Editable ones get a
 * NullableWrapperDateTimeUpDownEditor, while read-only ones are shown as text through a
 * TextBlockEditor and NullableWrapperOfDateTimeToStringConverter.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class NullableWrapperOfStructDateTimeEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        // Only this closed generic type matches; a wrapper around any other struct returns false
        // here.
        return type == typeof(NullableWrapperOfStruct<DateTime>);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new NullableWrapperDateTimeUpDownEditor();

    /// <summary>
    /// The read-only path uses a different control from the editable one and builds a new converter
    /// on each call.
    /// </summary>
    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new TextBlockEditor(new NullableWrapperOfDateTimeToStringConverter(), null);
}
