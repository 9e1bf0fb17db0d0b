/*
 * Serializable form of one mask inline, tied to IfcMaskInline through the base constructor; both
 * properties are optional and nullable.
 */
#nullable enable

using System;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

[Serializable]
internal sealed class IfcMaskInlineDto: AtomicInlineDto {

    public IfcMaskInlineDto() : base(typeof(IfcMaskInline)) { }

    public int? DependencyIndex { get; init; }

    public IfcMaskDependencyDto? Dependency { get; init; }

}
