/*
 * Resolves a typed property instance for one member of a predefined family facade, where the
 * member is given as a lambda accessor. The accessor is turned into a field id, and the family
 * returns the stored property instance for that id. That instance is cast straight to the
 * requested type when its stored value type matches. Otherwise a converter-backed instance is
 * built from it. When an editable-field set is supplied and the field is not in that set, the
 * result is wrapped so that its setters do nothing; a null set leaves every field writable.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

[JetBrains.Annotations.UsedImplicitly(JetBrains.Annotations.ImplicitUseTargetFlags.WithInheritors)]
sealed class PropertyInstanceByAccessorProvider<TFacade> : IPropertyInstanceByAccessorProvider<TFacade>
    where TFacade : IPredefinedFamilyFacade
{
    readonly IConcurrentFamilyFacadeFieldIdProvider _fieldIdProvider;

    readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider
        _propertyInstanceSerializedAsDifferentTypeProvider;

    readonly IPredefinedFamily _family;
    /// <summary>
    /// Tested by membership of the resolved field id, so two accessors that map to the same id get
    /// the same editability.
    /// </summary>
    readonly ISet<DataFieldId>? _editableFields;

    public PropertyInstanceByAccessorProvider(
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
        IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider
            propertyInstanceSerializedAsDifferentTypeProvider,
        IPredefinedFamily family,
        ISet<DataFieldId>? editableFields)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(
            propertyInstanceSerializedAsDifferentTypeProvider,
            nameof(propertyInstanceSerializedAsDifferentTypeProvider));
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        _fieldIdProvider = fieldIdProvider;
        _propertyInstanceSerializedAsDifferentTypeProvider = propertyInstanceSerializedAsDifferentTypeProvider;
        _family = family;
        _editableFields = editableFields;
    }

    public IPropertyInstance<TProperty> GetPropertyInstance<TProperty>(
        Expression<Func<TFacade, TProperty>> accessor)
    {
        Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

        // This one id drives both the family lookup and the editability test below, so both always
        // refer to the same field.
        var fieldId = _fieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);

        var serializedValuePropertyInstance = _family.GetProperty(fieldId);

        var propertyInstance = GetPropertyInstanceFromSerializedValue<TProperty>(
            serializedValuePropertyInstance);

        // Conversion happens before wrapping, so the empty-setter wrapper receives an instance
        // already typed as TProperty.
        if (_editableFields != null && !_editableFields.Contains(fieldId))
        {
            return WrapAccessWithEmptySetters(propertyInstance);
        }

        return propertyInstance;
    }

    IPropertyInstance<TProperty> GetPropertyInstanceFromSerializedValue<TProperty>(
        IPropertyInstance serializedValuePropertyInstance)
    {
        // For example, if the stored value type is string and the facade member is int, the types
        // differ and the converter provider builds the instance instead of a direct cast.
        if (serializedValuePropertyInstance.ValueType != typeof(TProperty))
        {
            return
                _propertyInstanceSerializedAsDifferentTypeProvider.GetPropertyInstance<TProperty>(
                    serializedValuePropertyInstance);
        }

        // Reached only when the stored type equals TProperty exactly, so the direct AsProperty
        // cast matches the type.
        return serializedValuePropertyInstance.AsProperty<TProperty>();
    }

    /// <summary>
    /// Static because it needs no state of the provider; the wrapper forwards reads and discards
    /// writes.
    /// </summary>
    static IPropertyInstance<TProperty> WrapAccessWithEmptySetters<TProperty>(
        IPropertyInstance<TProperty> instanceAccess)
    {
        return new PropertyInstanceWithEmptySetters<TProperty>(instanceAccess);
    }
}
