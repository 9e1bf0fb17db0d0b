/*
 * Collects the families and single fields that the default IFC property mapping must skip, then
 * produces an IfcDefaultPropertyMappingPolicy from them. Exclusions are registered through chained
 * calls that name facades and properties by type and lambda. The schema and field-id provider turn
 * these into ids. Build copies the collected sets, so the builder can keep being used without
 * altering policies it already built.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

[Localizable(false)]
internal sealed class IfcDefaultPropertyMappingPolicyBuilder
{
    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;
    private readonly IConcurrentFamilyFacadeFieldIdProvider _fieldIdProvider;
    private readonly HashSet<FamilyFacadeId> _excludedFamilies = [];
    private readonly HashSet<FamilyFieldId> _excludedFields = [];

    public IfcDefaultPropertyMappingPolicyBuilder(
        IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        _familyFacadeSchema = familyFacadeSchema;
        _fieldIdProvider = fieldIdProvider;
    }

    /// <summary>
    /// Excluding the same facade twice is harmless, because the set keeps one id.
    /// </summary>
    public IfcDefaultPropertyMappingPolicyBuilder ExcludeFamily<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade
    {
        _excludedFamilies.Add(_familyFacadeSchema.GetPredefinedFamilyDescriptionId<TFacade>());
        return this;
    }

    public IfcDefaultPropertyMappingPolicyBuilder ExcludeField<TFacade, TProperty>(
        Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : class, IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
        // Only a bare property access on the lambda parameter, marked with
        // FamilyPropertyAttribute, passes. For example, f => f.Width passes if Width has the
        // attribute. f => f.Owner.Width fails because the accessed expression is not the
        // parameter. f => (object)f.Width also fails, because its body is a conversion rather than
        // a member access.
        if (accessor.Body is not MemberExpression { Member: PropertyInfo property } memberExpression
            || memberExpression.Expression != accessor.Parameters[0]
            || !Attribute.IsDefined(property, typeof(FamilyPropertyAttribute)))
        {
            throw new ArgumentException(
                "The accessor must select a direct model property of the facade.",
                nameof(accessor));
        }

        var familyId = _familyFacadeSchema.GetPredefinedFamilyDescriptionId<TFacade>();
        var fieldId = _fieldIdProvider.FromPredefinedFacade(accessor);

        // The field is recorded together with its family id, which is the pair the policy later
        // compares against.
        _excludedFields.Add(new FamilyFieldId(familyId, fieldId));
        return this;
    }

    public IIfcDefaultPropertyMappingPolicy Build()
        => new IfcDefaultPropertyMappingPolicy(_excludedFamilies, _excludedFields);
}
