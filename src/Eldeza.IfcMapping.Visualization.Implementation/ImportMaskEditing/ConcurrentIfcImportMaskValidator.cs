/*
 * Checks whether a stored import mask can be compiled as an expression producing a value of a
 * given result type. TryGetError accepts an empty mask without further checks. It returns true
 * with a localized message in three cases: the mask refers to a dependency that does not exist, a
 * dependency's property type is not found in the type schema, or the expression evaluator fails to
 * compile the mask. Each dependency becomes one expression parameter, added in list order, with no
 * value and the value type of its schema type.
 */
using System;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEvaluator;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует валидацию <see cref="IfcMappingPropertyImportMask"/>.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentIfcImportMaskValidator : IConcurrentIfcImportMaskValidator
    {
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        private readonly IConcurrentExpressionEvaluator _expressionEvaluator;

        public ConcurrentIfcImportMaskValidator(
            IConcurrentTypeDefinitionSchema typeDefinitionSchema,
            IConcurrentExpressionEvaluator expressionEvaluator)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));

            _typeDefinitionSchema = typeDefinitionSchema;
            _expressionEvaluator = expressionEvaluator;
        }

        /// <inheritdoc/>
        public bool TryGetError(
                   IfcMappingPropertyImportMask mask,
                   ITypeDefinition resultType,
                   out string error)
        {
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));
            Guard.ThrowIf.Argument.IsNull(resultType, nameof(resultType));

            // error is empty whenever the method returns false, including for a null or empty
            // mask.
            error = string.Empty;
            if (string.IsNullOrEmpty(mask.Mask))
            {
                return false;
            }

            // A non-empty mask with no dependencies gets the same message as a placeholder with an
            // out-of-range index.
            if (mask.Dependencies.Count == 0 || HasInvalidReference(mask))
            {
                error = Strings.IfcImportMaskContainsInvalidDependency;
                return true;
            }

            var expressionParameters =
                new ExpressionParameters.Builder(mask.Dependencies.Count);

            foreach (IfcMappingImportMaskDependency dependency in mask.Dependencies)
            {
                // The schema is searched linearly by type id for each dependency, and the first
                // matching type is taken.
                ITypeDefinition? dependencyResultType =
                    _typeDefinitionSchema.TypeDefinitions.FirstOrDefault(
                        (ITypeDefinition type) =>
                        {
                            return type.TypeDefinitionId.Equals(dependency.IfcPropertyTypeId);
                        });

                if (dependencyResultType is null)
                {
                    error = Strings.IfcImportMaskContainsInvalidDependency;
                    return true;
                }

                // No value is supplied, only the value type. The parameter list is used solely for
                // the compile call below.
                expressionParameters.Add(
                    Optional<object>.None,
                    dependencyResultType.ValueType);
            }

            // The mask text is compiled with the dependency parameters against the value type of
            // resultType. If compilation fails, the message names the result type by its localized
            // name.
            if (_expressionEvaluator.TryCompile(
                    mask.Mask,
                    new ExpressionEvaluationContext(
                            expressionParameters.MoveToExpressionParameters()),
                    resultType.ValueType))
            {
                return false;
            }

            error = Strings.IfcImportMaskIsNotCompiled(resultType.LocalizedName);
            return true;
        }

        /// <summary>
        /// Returns true at the first placeholder whose index fails to parse or lies outside
        /// 0..Dependencies.Count-1. This is the same rule SplitToSubstrings uses to create
        /// invalid-reference substrings.
        /// </summary>
        private static bool HasInvalidReference(IfcMappingPropertyImportMask mask)
        {
            foreach (string substring in DependencyFormatHelper.SplitExpression(mask.Mask))
            {
                if (DependencyFormatHelper.IsDependencyPlaceholder(substring) &&
                   (!DependencyFormatHelper.TryGetDependencyIndex(substring,
                        out int dependencyIndex) ||
                    dependencyIndex < 0 || dependencyIndex >= mask.Dependencies.Count))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
