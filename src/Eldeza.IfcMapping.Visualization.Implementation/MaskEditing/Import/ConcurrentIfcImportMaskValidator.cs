/*
 * Checks an IFC import mask against a target type and turns the outcome into a localized message.
 * The constructor builds one expression validator from the type schema and expression evaluator,
 * and every later call reuses it. TryGetError rewraps the mask's text and dependencies as a
 * generic editor context, validates it against the result type's value type, and maps the returned
 * error kind to text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

/// <summary>
/// Реализация <see cref="IfcImportMaskValidator"/> для использования в проектном контейнере.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcImportMaskValidator : IConcurrentIfcImportMaskValidator
{
    private readonly ConcurrentIfcMaskExpressionValidator _validator;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="typeDefinitionSchema">Схема типов.</param>
    /// <param name="expressionEvaluator">Средство вычисления выражений.</param>
    /// <exception cref="ArgumentNullException">Если какой-либо из параметров равен null</exception>
    public ConcurrentIfcImportMaskValidator(IConcurrentTypeDefinitionSchema typeDefinitionSchema, IConcurrentExpressionEvaluator expressionEvaluator)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator);
        _validator = new ConcurrentIfcMaskExpressionValidator(typeDefinitionSchema, expressionEvaluator);
    }

    /// <inheritdoc/>
    public bool TryGetError(IfcMappingPropertyImportMask mask, ITypeDefinition resultType, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(mask);
        Guard.ThrowIf.Argument.IsNull(resultType);
        // Empty mask text counts as valid: the method returns false with an empty message and
        // never calls the validator.
        if (mask.Mask.Length == 0)
        {
            error = string.Empty;
            return false;
        }

        // Each import dependency is recast to the base IfcMaskDependency so the shared validator
        // can read it.
        var context = new IfcMaskEditorContext(mask.Mask, mask.Dependencies.ToConstantList(dependency => (IfcMaskDependency)IfcImportMaskDependency.Create(dependency)));
        var error_ = _validator.Validate(context, resultType.ValueType);
        // Only InvalidDependency and NotCompiled get text, and the NotCompiled message names the
        // result type. Every other kind, None included, gives an empty string.
        error = error_ switch
        {
            IfcMaskExpressionError.InvalidDependency => Strings.IfcImportMaskContainsInvalidDependency,
            IfcMaskExpressionError.NotCompiled => Strings.IfcImportMaskIsNotCompiled(resultType.LocalizedName),
            _ => string.Empty,
        };
        // The flag follows the error kind, not the text: any kind other than None returns true,
        // even when the switch produced an empty message.
        return error_ != IfcMaskExpressionError.None;
    }
}
