/*
 * Marks classes that produce converters in bulk; ValueConvertersSchema finds them, creates them
 * and adds what they generate.
 */
using JetBrains.Annotations;
using System;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ValueConvertersGeneratorAttribute : Attribute {
}
