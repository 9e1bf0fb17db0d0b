/*
 * Records property writes for a transient facade instead of applying them. Each setter method
 * turns the property accessor expression into a data value field id through the shared provider.
 * It then stores a pending change of the matching kind for that id in the storage given at
 * construction: a plain value, a value applied only if editable, a formula over other instance
 * fields, or a dependency on another field. The storage keeps one change per field, so a later
 * call for the same property replaces an earlier one.
 */
using Eldeza.ModelsRepository.Implementation.ObjectsProperties;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.Implementation.FamilyFacades;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using ProductInstanceFieldId = Eldeza.ModelsRepository.DataProvider.InstanceFieldId;
using DataValueFieldId = Eldeza.ModelsRepository.DataProvider.DataValueFieldId;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal sealed class TransientFamilyFacadeDelayedPropertiesSetter<TFacade> :
    FamilyFacadePropertiesSetterBase<TFacade,ITransientFamilyFacadePropertiesSetter<TFacade>>,
    ITransientFamilyFacadePropertiesSetter<TFacade>
    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
{
    private readonly IConcurrentFamilyFacadeFieldIdProvider _familyFacadeFieldIdProvider;
    /// <summary>
    /// Per-family storage that receives every change; the setter keeps no changes of its own.
    /// </summary>
    private readonly ITransientFamilyPendingChangesStorage _pendingChangesStorage;
    /// <summary>
    /// Passed into the value changes; the setter does not use it itself.
    /// </summary>
    private readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider _serializedAsDifferentTypeProvider;

    public TransientFamilyFacadeDelayedPropertiesSetter(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        ITransientFamilyPendingChangesStorage pendingChangesStorage,
        IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider serializedAsDifferentTypeProvider)
    {
        _familyFacadeFieldIdProvider = familyFacadeFieldIdProvider;
        _pendingChangesStorage = pendingChangesStorage;
        _serializedAsDifferentTypeProvider = serializedAsDifferentTypeProvider;
    }

    /// <summary>
    /// Hands the base class this object typed as the generic setter interface.
    /// </summary>
    protected override ITransientFamilyFacadePropertiesSetter<TFacade> This => this;

    protected override void SetValueInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty newValue)
    {
        DataValueFieldId fieldId = _familyFacadeFieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);
        // Example: setting x => x.P to 5 and then giving x.P a formula leaves only the formula
        // change under P's field id.
        _pendingChangesStorage.SetPendingChange(fieldId, new TransientFamilyPendingChange.Value<TProperty>(newValue, _serializedAsDifferentTypeProvider));
    }

    protected override void TrySetValueInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty newValue, out bool propertySet)
    {
        DataValueFieldId fieldId = _familyFacadeFieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);
        _pendingChangesStorage.SetPendingChange(fieldId, new TransientFamilyPendingChange.ValueIfEditable<TProperty>(newValue, _serializedAsDifferentTypeProvider));
        // Always false, because nothing is written here; the value only becomes a pending change.
        propertySet = false;
    }

    protected override void SetValueFormulaInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, ConstantList<ProductInstanceFieldId> variables, string expression)
    {
        DataValueFieldId fieldId = _familyFacadeFieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);
        // The variables list and the expression text are stored as given.
        _pendingChangesStorage.SetPendingChange(fieldId, new TransientFamilyPendingChange.Formula(variables, expression));
    }

    protected override void SetValueDependentInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, ProductInstanceFieldId dependentFieldId)
    {
        DataValueFieldId fieldId = _familyFacadeFieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);
        _pendingChangesStorage.SetPendingChange(fieldId, new TransientFamilyPendingChange.Dependent(dependentFieldId));
    }
}
