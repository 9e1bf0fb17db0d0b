/*
 * Turns stored object ids into repository object instances for one connection, and also creates
 * objects and root models and resolves property values and family facades. Reads go through the
 * connection's read access. An object lookup first checks an optional cache keyed by instance id.
 * On a miss it reads the object's data type id, gets the descriptor from the data schema (also
 * cached), and has the object factory build the instance. The class passes itself to the factory
 * and helpers as the connection token, so they can call back into this same connection.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation.FamilyFacades;
using Eldeza.ModelsRepository.Implementation.ObjectsFactory;
using Eldeza.ModelsRepository.Implementation.ObjectsProperties;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Core.Container.ProjectScope;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.Implementation.Connection;

internal sealed class RepositoryConnectionDataAccess : IRepositoryConnectionDataAccess, IRepositoryConnectionToken,
    IRepositoryFamilyFacadeProvider
{
    private readonly IRepositoryConnection _connection;
    /// <summary>
    /// Null when caching is disabled; every cache helper below treats a null cache as a miss and
    /// silently skips adds.
    /// </summary>
    private readonly RepositoryConnectionDataAccessCache _cache;
    private readonly IObjectFactory _objectFactory;
    private readonly IPropertyInstanceFactory _propertyInstanceFactory;
    private readonly IConcurrentPropertyInstanceByAccessorProviderFactory _propertyInstanceByAccessorProviderFactory;
    private readonly IConcurrentPropertyInstanceValueProvider _propertyInstanceValueProvider;
    private readonly IConcurrentFamilyFacadesCreator _familyFacadesCreator;
    private readonly IFamilyHelper _familyHelper;

    /// <summary>
    /// Every dependency is checked for null before any field is assigned, so a failed check leaves
    /// no half-built instance.
    /// </summary>
    public RepositoryConnectionDataAccess(IRepositoryConnection connection,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema, IConcurrentRepositoryDataSchema dataSchema,
        IConcurrentFamilyFacadeSchema familyFacadeSchema, IObjectFactory objectFactory,
        IPropertyInstanceFactory propertyInstanceFactory,
        IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceByAccessorProviderFactory,
        IConcurrentFamilyFacadesCreator familyFacadesCreator, IFamilyHelper familyHelper, bool cacheEnabled)
    {
        Guard.ThrowIf.Argument.IsNull(propertyInstanceValueProvider);
        Guard.ThrowIf.Argument.IsNull(familyHelper);
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);
        Guard.ThrowIf.Argument.IsNull(connection);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(propertyInstanceByAccessorProviderFactory);
        Guard.ThrowIf.Argument.IsNull(familyFacadesCreator);
        Guard.ThrowIf.Argument.IsNull(propertyInstanceFactory);
        Guard.ThrowIf.Argument.IsNull(dataSchema);

        Guard.ThrowIf.Argument.IsNull(objectFactory);
        TypeDefinitionSchema = typeDefinitionSchema;
        DataSchema = dataSchema;
        _connection = connection;
        _objectFactory = objectFactory;
        _propertyInstanceFactory = propertyInstanceFactory;
        _propertyInstanceValueProvider = propertyInstanceValueProvider;
        _propertyInstanceByAccessorProviderFactory = propertyInstanceByAccessorProviderFactory;
        _familyFacadesCreator = familyFacadesCreator;
        _familyHelper = familyHelper;
        FamilyFacadeSchema = familyFacadeSchema;
        // Without a cache, each GetObject call builds the object through the factory again, and
        // each descriptor lookup hits read access and the schema again.
        if (cacheEnabled)
        {
            _cache = new RepositoryConnectionDataAccessCache();
        }
    }

    public IConcurrentTypeDefinitionSchema TypeDefinitionSchema { get; }

    public IConcurrentFamilyFacadeSchema FamilyFacadeSchema { get; }

    private IConcurrentRepositoryDataSchema DataSchema { get; }

    public IProjectLocation ProjectLocation => _connection.ProjectLocation;

    /// <summary>
    /// Returns this same instance, so code holding the token can reach the full data access.
    /// </summary>
    public IRepositoryConnectionToken ConnectionToken => this;

    /// <summary>
    /// Each access method asks the connection anew; no access object is kept here.
    /// </summary>
    public IDataProviderReadAccess ReadAccess() => _connection.ReadAccess();

    public ITransientModelReadAccess TransientReadAccess() => _connection.TransientReadAccess();

    public IDataProviderWriteAccess WriteAccess() => _connection.WriteAccess();

    public ITransientModelWriteAccess TransientWriteAccess() => _connection.TransientWriteAccess();

    /// <summary>
    /// Each model id is wrapped as an instance id and resolved lazily. Models whose id is not an
    /// object, or whose object is not a TRoot, are dropped by SelectNotNull rather than throwing.
    /// </summary>
    public IEnumerable<TRoot> GetRootObjects<TRoot>()
        where TRoot : class, IRepositoryRootObject =>
        ReadAccess().GetModelsIds()
            .SelectNotNull(x => TryGetObject(new InstanceId(x), out TRoot root) ? root : null);

    /// <summary>
    /// This is an iterator, so the schema lookup and the read happen only when enumeration starts.
    /// Each id is cast to T, so an object whose built type is not T throws InvalidCastException.
    /// </summary>
    public IEnumerable<T> GetObjects<T>(ModelId modelId)
        where T : class, IRepositoryObject
    {
        ConstantSet<DataTypeId> typeIds = DataSchema.GetDataIdsOfType(typeof(T));
        IEnumerable<RepositoryObjectId> objects = ReadAccess().GetObjectsIdsOfDataTypes(modelId, typeIds);
        foreach (RepositoryObjectId i in objects)
        {
            yield return GetObject<T>(new InstanceId(i));
        }
    }

    /// <summary>
    /// The cast is direct, so a mismatch throws instead of returning null; use TryGetObject when
    /// the type is uncertain.
    /// </summary>
    public T GetObject<T>(InstanceId id) where T : class, IRepositoryObject => (T)GetObject(id);

    public bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T @object)
        where T : class, IRepositoryObject
    {
        // The IsObject check keeps ids that are not objects from reaching the factory. On a type
        // mismatch the object has still been built and cached before false is returned.
        if (ReadAccess().IsObject(id) && GetObject(id) is T result)
        {
            @object = result;
            return true;
        }

        @object = null;
        return false;
    }

    public bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind)
    {
        // Passes this so the helper reads family data through the same connection.
        return _familyHelper.TryGetFamilyOwnerKind(familyId, this, out familyOwnerKind);
    }

    public bool TryGetFamilyOwner(FamilyId familyId, out OneOfFamilyOwners familyOwner)
    {
        return _familyHelper.TryGetFamilyOwner(familyId, this, out familyOwner);
    }

    public bool TryGetRootObject<T>(ModelId modelId, [MaybeNullWhen(false)] out T product)
        where T : class, IRepositoryRootObject
    {
        // IsModel is checked first so GetRootModelId is only asked about existing models.
        if (ReadAccess().IsModel(modelId))
        {
            RepositoryObjectId rootId = ReadAccess().GetRootModelId(modelId);
            if (GetObject(new InstanceId(rootId)) is T model)
            {
                product = model;
                return true;
            }
        }

        product = null;
        return false;
    }

    public T GetRootObject<T>(ModelId modelId)
        where T : class, IRepositoryRootObject
    {
        // Both a missing model and a root of another type end up in this generic exception.
        if (!TryGetRootObject(modelId, out T? model))
        {
            throw new Exception($"Can't get model by {modelId}");
        }

        // Reached only after a successful try, so it mainly satisfies nullable analysis.
        Guard.ThrowIf.Variable.IsNull(model);
        return model;
    }

    /// <summary>
    /// Core lookup shared by all getters. The object is built from the descriptor of
    /// id.DataObjectId and is then cached under the full instance id.
    /// </summary>
    private IRepositoryObject GetObject(InstanceId id)
    {
        if (TryGetObjectFromCache(id, out IRepositoryObject? result))
        {
            return result;
        }

        IDataDescriptor data = GetObjectDataDescription(id.DataObjectId);
        result = _objectFactory.CreateObjectInstance(this, data, id);
        // Whatever the factory returned is stored, so later calls for the same id get this same
        // instance while caching is on.
        AddObjectToCache(id, result);
        return result;
    }

    private void AddObjectToCache(InstanceId id, IRepositoryObject result)
    {
        _cache?.AddObject(id, result);
    }

    private bool TryGetObjectFromCache(InstanceId id, [MaybeNullWhen(false)] out IRepositoryObject result)
    {
        result = null;
        return _cache != null && _cache.TryGetObject(id, out result);
    }

    /// <summary>
    /// Resolves the descriptor in two steps: the stored data type id from read access, then the
    /// schema's descriptor for that type id. The result is cached per object id.
    /// </summary>
    public IDataDescriptor GetObjectDataDescription(RepositoryObjectId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        if (TryGetDescriptorFromCache(id, out IDataDescriptor? descriptor))
        {
            return descriptor;
        }

        DataTypeId typeId = ReadAccess().GetDataTypeId(new InstanceId(id));
        descriptor = DataSchema.GetData(typeId);
        AddDescriptorToCache(id, descriptor);
        return descriptor;
    }

    private void AddDescriptorToCache(RepositoryObjectId id, IDataDescriptor descriptor)
    {
        _cache?.AddDescriptor(id, descriptor);
    }

    private bool TryGetDescriptorFromCache(RepositoryObjectId id, [MaybeNullWhen(false)] out IDataDescriptor descriptor)
    {
        descriptor = null;
        return _cache != null && _cache.TryGetDescriptor(id, out descriptor);
    }

    /// <summary>
    /// Passes null as the clone source, so the factory creates a fresh object instead of a copy.
    /// </summary>
    public T NewObject<T>(ModelId modelId) where T : class, IRepositoryObject =>
        _objectFactory.NewObject<T>(this, modelId, null);

    public T NewObject<T>(ModelId modelId, IReadOnlyRepositoryObject cloneFrom) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(cloneFrom);

        return _objectFactory.NewObject<T>(this, modelId, cloneFrom);
    }

    /// <summary>
    /// Lets the caller fix the new object's id instead of having one assigned.
    /// </summary>
    public T NewObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(targetId);
        return _objectFactory.NewObjectWithTargetId<T>(this, targetId);
    }

    public T NewRootObject<T>() where T : class, IRepositoryRootObject =>
        this.NewRootObjectInternal<T>(null);

    /// <summary>
    /// The model from targetId.ModelId is created first. The root link is written only after the
    /// object exists, because it needs obj.Id.DataObjectId.
    /// </summary>
    public T NewRootObjectWithTargetId<T>(RepositoryObjectId targetId)
        where T : class, IRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(targetId);
        IDataProviderWriteAccess writeAccess = WriteAccess();
        writeAccess.CreateModel(targetId.ModelId);
        T obj = _objectFactory.NewObjectWithTargetId<T>(this, targetId);
        writeAccess.SetRootModelObjectId(targetId.ModelId, obj.Id.DataObjectId);
        return obj;
    }

    public T NewRootObject<T>(IReadOnlyRepositoryRootObject sampleRootObject)
        where T : class, IRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(sampleRootObject);
        return this.NewRootObjectInternal<T>(sampleRootObject);
    }

    /// <summary>
    /// Despite its name, the parameter is a whole root object that the factory uses as the clone
    /// source; null means a fresh root. Steps: create a new model, build the root in it, then
    /// record that root's id on the model.
    /// </summary>
    private T NewRootObjectInternal<T>(IReadOnlyRepositoryRootObject? originalObjectId)
        where T : class, IRepositoryRootObject
    {
        IDataProviderWriteAccess writeAccess = WriteAccess();
        ModelId modelId = writeAccess.CreateModel();
        T root = _objectFactory.NewObject<T>(this, modelId, originalObjectId);

        writeAccess.SetRootModelObjectId(modelId, root.Id.DataObjectId);

        return root;
    }

    /// <summary>
    /// Only builds the property instance; it does not evaluate it.
    /// </summary>
    public IPropertyInstance GetPropertyInstance(FamilyId familyId, IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);
        return _propertyInstanceFactory.CreatePropertyInstance(this, familyId, propertyDescription);
    }

    public T EvaluatePropertyValue<T>(FamilyId familyId, IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);
        // The success flag is discarded, so the caller gets whatever TryEvaluate left in result,
        // even when evaluation did not succeed.
        _ = _propertyInstanceValueProvider.TryEvaluate(this, new InstanceFieldId(familyId, propertyDescription.PropertyId), propertyDescription, out T result, out _);
        return result;
    }

    public T GetFamilyFacade<T>(IReadOnlyPredefinedFamily family) where T : class
    {
        Guard.ThrowIf.Argument.IsNull(family);
        // If no facade can be created, an UnknownPredefinedFamilyFacade is returned instead. That
        // fallback only works when T is a type it can be cast to; otherwise the cast throws
        // InvalidCastException.
        if (_familyFacadesCreator.TryCreateFamilyFacade(family, out T? result))
        {
            return result;
        }

        return (T)(object)new UnknownPredefinedFamilyFacade(family.Id);
    }

    public T GetFamilyFacade<T>(IReadOnlyCustomFamily family)
        where T : class
    {
        Guard.ThrowIf.Argument.IsNull(family);
        // Unlike predefined families, custom families have no fallback facade, so a failure
        // throws.
        if (!_familyFacadesCreator.TryCreateFamilyFacade(family, out T result))
        {
            throw new InvalidOperationException(
                $"Can't cast {family.FamilyDescription.FacadeId} to {typeof(T)}");
        }

        return result;
    }

    public IFamilyFacadePropertiesSetter<TFacade> GetFamilyEditableFacade<TFacade>(IPredefinedFamily instance,
        ISet<DataFieldId> editableFields, bool writeToTransientModel)
        where TFacade : IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        // The accessor provider is limited to editableFields. The flag chooses whether the setter
        // writes to the transient model.
        return new FamilyFacadePropertiesSetter<TFacade>(
            _propertyInstanceByAccessorProviderFactory.Create<TFacade>(instance, editableFields),
            writeToTransientModel);
    }

    public FamilyFacadeId GetFacadeId(FamilyId familyId) => _familyHelper.GetFamilyFacadeId(familyId, this);

    /// <summary>
    /// Answers from stored type ids alone without building the object. For example, if the schema
    /// maps T to the set {A, B} and the stored type id is B, the result is true.
    /// </summary>
    public bool IsInstanceOf<T>(RepositoryObjectId id) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(id);
        ConstantSet<DataTypeId> typeIds = DataSchema.GetDataIdsOfType(typeof(T));
        DataTypeId sourceTypeId = ReadAccess().GetDataTypeId(new InstanceId(id));
        return typeIds.Contains(sourceTypeId);
    }
}
