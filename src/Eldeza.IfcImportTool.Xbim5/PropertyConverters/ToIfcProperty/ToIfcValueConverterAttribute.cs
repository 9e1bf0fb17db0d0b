/*
 * Marks a class for discovery as a to-IFC value converter; IsDefault marks one converter as the
 * default for its source type.
 */
using JetBrains.Annotations;
using System;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

/// <summary>
/// With Inherited set to false, a subclass of a marked class counts neither as marked nor as
/// default unless it carries the attribute itself.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ToIfcValueConverterAttribute : Attribute
{
    public bool IsDefault { get; set; }
}
