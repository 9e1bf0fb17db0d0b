/*
 * Gives a family object access to its properties and its owner. Initialize hands the description
 * to SetFamilyDescription, and every later property lookup reads FamilyDescription, so Initialize
 * has to run first. Property instances are built on demand by GetPropertyInstance and kept in the
 * _propertyInstances dictionary, keyed by field id, which GetProperty and EvaluateProperty share.
 * The read-only interface methods go through the same cache and wrap the result with ToReadOnly.
 * Owner kind and owner are not held here; they are asked of ConnectionDataAccess with the family
 * id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

public abstract partial class Family<TFamilyData, TFamilyDescription> : RepositoryObject<TFamilyData>, IFamily, 
    IReadOnlyFamily
    where TFamilyData : FamilyData, new()
    where TFamilyDescription : IFamilyDescription
{
    public FamilyId Id => base.Id.AsFamilyId();

    public void Initialize(TFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
                
        SetFamilyDescription(familyDescription);
    }

    /// <summary>
    /// Both owner lookups pass Id, which is the base instance id converted by AsFamilyId, so they
    /// answer for this family as the connection stores it.
    /// </summary>
    public bool TryGetFamilyOwnerKind(out FamilyOwnerKind familyOwnerKind) => 
        ConnectionDataAccess.TryGetFamilyOwnerKind(Id, out familyOwnerKind);
    
    public bool TryGetFamilyOwner(out OneOfFamilyOwners familyOwner) =>
        ConnectionDataAccess.TryGetFamilyOwner(Id, out familyOwner);

    /// <summary>
    /// This only consults the description; it neither builds nor caches a property instance.
    /// </summary>
    public bool ContainsProperty(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        return FamilyDescription.TryGetPropertyDescription(fieldId, out _);
    }

    /// <summary>
    /// Each described property goes through GetProperty, so enumerating fills the cache. The
    /// sequence is lazy, so nothing is built until it is iterated.
    /// </summary>
    IEnumerable<IPropertyInstance> IFamily.GetProperties()
    {
        return FamilyDescription.Properties
                                .Select(propertyId => GetProperty(propertyId.PropertyId));
    }

    IEnumerable<IReadOnlyPropertyInstance> IReadOnlyFamily.GetProperties()
    {
        return FamilyDescription.Properties
                                .Select(propertyId => GetProperty(propertyId.PropertyId).ToReadOnly());
    }

    public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        return GetProperty(fieldId)
           .AsProperty<T>();
    }

    public T EvaluateProperty<T>(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        // The cache is created lazily, and this may run before any GetProperty call.
        _propertyInstances ??= new Dictionary<DataValueFieldId, IPropertyInstance>();
        // A cached instance is evaluated directly, and the description lookup is skipped.
        if (_propertyInstances.TryGetValue(fieldId, out var propertyInstance))
        {
            return propertyInstance.AsProperty<T>().Evaluate().Value;
        }

        // A field that the description lacks does not fail here. It yields the schema's default
        // value for T, and nothing is cached, so the next call repeats this lookup.
        if (!FamilyDescription.TryGetPropertyDescription(fieldId, out var propertyDescription))
        {
            var typeDefinition = ConnectionDataAccess.TypeDefinitionSchema.GetTypeDefinition(typeof(T));
            return (T)typeDefinition.GetDefaultValue();
        }

        var familyId = Id;
        propertyInstance = GetPropertyInstance(familyId, propertyDescription);
        _propertyInstances.Add(fieldId, propertyInstance);
        
        return propertyInstance.AsProperty<T>()
           .Evaluate()
           .Value;
    }

    IReadOnlyPropertyInstance<T> IReadOnlyFamily.
        GetProperty<T>(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        return this.GetProperty<T>(fieldId)
           .ToReadOnly();
    }
    
    IReadOnlyPropertyInstance IReadOnlyFamily.
        GetProperty(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        return GetProperty(fieldId)
           .ToReadOnly();
    }

    public IPropertyInstance GetProperty(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        _propertyInstances ??= new Dictionary<DataValueFieldId, IPropertyInstance>();
        if (_propertyInstances.TryGetValue(fieldId, out var result))
        {
            return result;
        }

        var familyId = Id;
        // Unlike EvaluateProperty, there is no fallback for fields that are not described;
        // whatever GetPropertyDescription does with them decides the outcome.
        result = GetPropertyInstance(familyId, FamilyDescription.GetPropertyDescription(fieldId));
        _propertyInstances.Add(fieldId, result);
        
        return result;
    }

    public IReadOnlyFamily AsReadOnly() => this;
}
