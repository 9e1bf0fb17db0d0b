/*
 * Exports product and instance properties according to the profile's instance translation rule,
 * looked up by family facade and data field; without a rule the handler returns false. A rule with
 * an empty category targets a built-in IFC attribute and goes through the matching
 * IBuiltInIfcPropertySetter, while any other rule writes a custom property into a property set.
 * Values are computed only on demand by EvaluatePropertyValue, which applies the rule's export
 * mask and falls back to the IFC type's default value.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.IfcMapping;
using Eldeza.Import.CommandHandlers.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    sealed partial class ProfilePropertyBuildingHandler : IProductPropertyBuildingHandler, IInstancePropertyBuildingHandler
    {
        /// <summary>
        /// Its TranslationToIfc table, keyed by FamilyFieldId, decides which properties this
        /// handler exports.
        /// </summary>
        private readonly IIfcMappingInstanceTranslationRule _ifcInstanceTranslationRule;

        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
        private readonly IConcurrentIfcPropertyProvider _ifcPropertyProvider;
        /// <summary>
        /// One composite setter per built-in IFC attribute name; an attribute name without an entry
        /// is consumed without writing anything.
        /// </summary>
        private readonly ConstantDictionary<IfcPropertyName, IBuiltInIfcPropertySetter> _builtInIfcPropertySetters;

        public ProfilePropertyBuildingHandler(
            IIfcMappingInstanceTranslationRule ifcInstanceTranslationRule,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema,
            IConcurrentExpressionEvaluator expressionEvaluator,
            IConcurrentIfcPropertyProvider ifcPropertyProvider,
            ConstantDictionary<IfcPropertyName, IBuiltInIfcPropertySetter> builtInIfcPropertySetters)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(builtInIfcPropertySetters.IsValid);
            Guard.ThrowIf.Argument.IsNull(ifcPropertyProvider);
            Guard.ThrowIf.Argument.IsNull(expressionEvaluator);
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
            Guard.ThrowIf.Argument.IsNull(ifcInstanceTranslationRule);

            _ifcInstanceTranslationRule = ifcInstanceTranslationRule;
            _typeDefinitionSchema = typeDefinitionSchema;
            _expressionEvaluator = expressionEvaluator;
            _ifcPropertyProvider = ifcPropertyProvider;
            _builtInIfcPropertySetters = builtInIfcPropertySetters;
        }

        /// <summary>
        /// A property of the product (its IFC type) the profile's instance rule maps: a built-in attribute is set on the
        /// type's builder, any other goes into the rule's property set.
        /// </summary>
        public bool TryHandle(ObjectWithPropertiesBuilder builder, IReadOnlyPropertyInstance property, IFamilyDescription? familyDescription,
            IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(property);

            // The family is nullable only on this path; without one no key can be built, so the
            // property is declined.
            if (familyDescription is null || !TryGetTranslationRule(property, familyDescription, out var translationRule))
            {
                return false;
            }

            if (IsTranslationToBuiltInProperty(translationRule))
            {
                // On the product side a built-in attribute is written only to a type builder with
                // a registered setter; otherwise nothing is written, yet true is returned, so the
                // property is not also exported as a custom one.
                if (builder is ObjectTypeDataTransferObjectBuilder typeBuilder
                    && _builtInIfcPropertySetters.TryGetValue(translationRule.IfcPropertyName, out var setter))
                {
                    // The lambda defers evaluation, so mask errors are collected only if some
                    // sub-setter reads the value.
                    setter.SetProperty(typeBuilder, () => EvaluatePropertyValue(property, familyDescription, translationRule, errorsCollector));
                }

                return true;
            }

            BuildCustomProperty(builder, property, familyDescription, translationRule, errorsCollector);
            return true;
        }

        /// <summary>
        /// A property of the instance the profile's instance rule maps, as for the product.
        /// </summary>
        public bool TryHandle(InstanceFamilyBuildingContext context, IReadOnlyPropertyInstance property, IFamilyDescription familyDescription,
            IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsNull(context);
            Guard.ThrowIf.Argument.IsNull(property);
            Guard.ThrowIf.Argument.IsNull(familyDescription);

            if (!TryGetTranslationRule(property, familyDescription, out var translationRule))
            {
                return false;
            }

            if (IsTranslationToBuiltInProperty(translationRule))
            {
                if (_builtInIfcPropertySetters.TryGetValue(translationRule.IfcPropertyName, out var setter))
                {
                    setter.SetProperty(context.InstanceBuilder, () => EvaluatePropertyValue(property, familyDescription, translationRule, errorsCollector));
                }

                return true;
            }

            BuildCustomProperty(context.InstanceBuilder, property, familyDescription, translationRule, errorsCollector);
            return true;
        }

        private bool TryGetTranslationRule(IReadOnlyPropertyInstance property, IFamilyDescription familyDescription,
            [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IIfcMappingPropertyExportTranslationRule translationRule)
        {
            // Example: a property with data field D in a family with facade F matches only a rule
            // stored under (F, D); the same field under another facade needs its own rule.
            return _ifcInstanceTranslationRule.TranslationToIfc.TryGetValue(
                new FamilyFieldId(familyDescription.FacadeId, property.FieldId.DataFieldId), out translationRule);
        }

        private void BuildCustomProperty(
            ObjectWithPropertiesBuilder instanceBuilder,
            IReadOnlyPropertyInstance property,
            IFamilyDescription familyDescription,
            IIfcMappingPropertyExportTranslationRule translationRule,
            IErrorsCollector errorsCollector)
        {
            // Each name falls back on its own: a blank category takes the family's name, and a
            // blank IFC name keeps the property's own name.
            var propertySetName = string.IsNullOrWhiteSpace(translationRule.IfcPropertyCategory)
                ? familyDescription.Name : translationRule.IfcPropertyCategory;
            var propertyName = string.IsNullOrWhiteSpace(translationRule.IfcPropertyName.Name)
                ? property.PropertyDescription.Name : translationRule.IfcPropertyName.Name;

            instanceBuilder
                .GetOrAddPropertySetBuilder(propertySetName)
                .TrySet(propertyName, () =>
                {
                    var value = EvaluatePropertyValue(property, familyDescription, translationRule, errorsCollector);
                    // The IFC value type is the rule's IfcPropertyType, the same type the mask is
                    // evaluated against.
                    return _ifcPropertyProvider.GetIfcProperty(propertyName, translationRule.IfcPropertyType, value);
                });
        }

        private object EvaluatePropertyValue(
            IReadOnlyPropertyInstance property,
            IFamilyDescription familyDescription,
            IIfcMappingPropertyExportTranslationRule translationRule,
            IErrorsCollector errorsCollector)
        {
            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(translationRule.IfcPropertyType);
            // Without a mask the property's own value is not exported; the type's default value
            // is.
            if (string.IsNullOrEmpty(translationRule.ExportMask.Mask))
            {
                return typeDefinition.GetDefaultValue();
            }

            // Every dependency must be the exporting property itself, so the mask gets that
            // property's value once per dependency; a mask with two dependencies receives the same
            // value as two parameters.
            var expressionParamBuilder = new ExpressionParameters.Builder(translationRule.ExportMask.Dependencies.Count);
            foreach (var dependency in translationRule.ExportMask.Dependencies)
            {
                Guard.ThrowIf.Invariant.Failed(
                    dependency.FieldId  == property.FieldId.DataFieldId &&
                    dependency.FamilyFacadeId == familyDescription.FacadeId,
                    "Export mask supports only dependencies on the exporting property itself, but provided mask depends on the other property");

                // The property is evaluated again for each dependency.
                var operand = property.Evaluate().Value;
                expressionParamBuilder.Add(operand, operand.GetType());
            }

            var context = new ExpressionEvaluationContext(expressionParamBuilder.MoveToExpressionParameters(), generatedId: null);

            // The result is requested in the type definition's value type.
            if (_expressionEvaluator.TryEvaluate(
                    translationRule.ExportMask.Mask, context, typeDefinition.ValueType, out var result))
            {
                return result;
            }

            // A failed mask does not throw: an error naming the IFC property is recorded and the
            // default value is exported instead.
            errorsCollector.Add(Strings.IfcExportMaskEvaluationFailed(translationRule.IfcPropertyName.Name));
            return typeDefinition.GetDefaultValue();
        }

        /// <summary>
        /// A category of only spaces counts as custom here, since only null and empty are tested,
        /// and BuildCustomProperty then uses the family name as its set.
        /// </summary>
        private static bool IsTranslationToBuiltInProperty(IIfcMappingPropertyTranslationRule translationRule)
        {
            // Current hack to detect whether current property is from predefined IFC attributes.
            return string.IsNullOrEmpty(translationRule.IfcPropertyCategory);
        }
    }
}
