/*
 * Lets a property stored as one type be read as another. The constructor builds a fixed table
 * keyed by the pair of saved value type and requested property type, one entry per converter in
 * the schema. Each entry is a delegate that calls the private generic
 * WrapUntypedInstanceWithConverter, closed over that pair by reflection. GetPropertyInstance forms
 * the pair from the instance's ValueType and TProperty, runs the matching delegate and casts the
 * result. That result is a PropertyInstanceSerializedAsDifferentType, which joins the typed stored
 * instance to the schema's converter for the pair.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Implementation.FamilyFacades;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;
using System.Reflection;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed partial class ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider : IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider
    {
        private readonly IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema _propertyConvertersSchema;
        private readonly ConstantDictionary<FamilyFacadePropertySerializationInfo, Func<IPropertyInstance, object>> _serializedAsDifferentTypeInstanceCreators;
        /// <summary>
        /// Looked up once for the type, so a missing method fails when the type initializes rather
        /// than on the first conversion.
        /// </summary>
        private static readonly MethodInfo WrapUntypedInstanceWithConverterMethod = typeof(ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider).GetMethod(nameof(WrapUntypedInstanceWithConverter), BindingFlags.NonPublic | BindingFlags.Instance) ?? throw new MissingMethodException(nameof(WrapUntypedInstanceWithConverter));

        public ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema propertyConvertersSchema)
        {
            Guard.ThrowIf.Argument.IsNull(propertyConvertersSchema, nameof(propertyConvertersSchema));

            // Must be assigned before the table is built, because building reads its Converters
            // and every delegate later reaches it through the wrapper.
            _propertyConvertersSchema = propertyConvertersSchema;
            _serializedAsDifferentTypeInstanceCreators = GetSerializedAsDifferentTypeInstanceCreators();
        }

        public IPropertyInstance<TProperty> GetPropertyInstance<TProperty>(IPropertyInstance serializedValuePropertyInstance)
        {
            Guard.ThrowIf.Argument.IsNull(serializedValuePropertyInstance, nameof(serializedValuePropertyInstance));

            // The key pairs the instance's own ValueType with the requested type: an instance
            // stored as string and read as int looks up (string, int), and that delegate returns a
            // PropertyInstanceSerializedAsDifferentType<string, int>, so the cast holds.
            return (IPropertyInstance<TProperty>)GetSerializedAsDifferentTypeInstanceCreator(serializedValuePropertyInstance.ValueType, typeof(TProperty)).Invoke(serializedValuePropertyInstance);
        }

        private IPropertyInstance<TProperty> WrapUntypedInstanceWithConverter<TSerializedValue, TProperty>(IPropertyInstance untypedPropertyInstance)
        {
            var serializedValuePropertyInstance = untypedPropertyInstance.AsProperty<TSerializedValue>();
            var propertyConverter = _propertyConvertersSchema.GetConverter<TSerializedValue, TProperty>();

            return new PropertyInstanceSerializedAsDifferentType<TSerializedValue, TProperty>(serializedValuePropertyInstance, propertyConverter);
        }

        /// <summary>
        /// The creator of the pair of saved and requested types; a pair the schema holds no converter for has none.
        /// </summary>
        private Func<IPropertyInstance, object> GetSerializedAsDifferentTypeInstanceCreator(Type serializedValueType, Type propertyType)
        {
            return _serializedAsDifferentTypeInstanceCreators[new FamilyFacadePropertySerializationInfo(serializedValueType, propertyType)];
        }

        private ConstantDictionary<FamilyFacadePropertySerializationInfo, Func<IPropertyInstance, object>> GetSerializedAsDifferentTypeInstanceCreators()
        {
            var dictionaryBuilder = ConstantDictionary.CreateBuilder<FamilyFacadePropertySerializationInfo, Func<IPropertyInstance, object>>();
            foreach (var converter in _propertyConvertersSchema.Converters)
            {
                // Closing the generic method here, once per converter, leaves only the reflective
                // Invoke to each lookup.
                var converterWrappingMethod = WrapUntypedInstanceWithConverterMethod.MakeGenericMethod(converter.SerializedValueType, converter.PropertyType);

                var instanceCreator = //Захватываем в лямбде метод wrapper-а
                    (IPropertyInstance propertyInstance) =>
                    {
                        // Invoking on this lets the wrapper reach the converter schema, and an
                        // exception thrown inside it comes out wrapped in
                        // TargetInvocationException.
                        var wrappedInstance = converterWrappingMethod.Invoke(this, new object[] { propertyInstance });
                        Guard.ThrowIf.Variable.IsNull(wrappedInstance, nameof(wrappedInstance));

                        return wrappedInstance;
                    };

                var info = new FamilyFacadePropertySerializationInfo(converter.SerializedValueType, converter.PropertyType);
                dictionaryBuilder.Add(info, instanceCreator);
            }

            return dictionaryBuilder.MoveToConstant();
        }
    }
}
