/*
 * Builds JSON serializers that use every converter type marked with TypeJsonConverterAttribute.
 * The constructor looks up the marked types once and keeps them in a constant list. Each
 * CreateJsonSerializer call then creates one fresh converter per type and passes them to a
 * NewtonsoftJsonSerializer.
 */
using Newtonsoft.Json;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Core.Container;
using Eldeza.Infrastructure.Model.Json;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Eldeza.ModelsRepository.DataProvider
{
    public sealed class ConcurrentJsonSerializerProvider:IConcurrentJsonSerializerProvider
    {
        private readonly ConstantList<Type> _jsonConverterTypes;
        public ConcurrentJsonSerializerProvider(IEldezaTypesProvider eldezaTypesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(eldezaTypesProvider);
            _jsonConverterTypes=eldezaTypesProvider.TypesWithAttribute<TypeJsonConverterAttribute>().ToConstantList();
        }

        /// <summary>
        /// Each serializer gets its own instances of the marked converters.
        /// </summary>
        public IJsonSerializer CreateJsonSerializer()
        {
            var converters = new List<JsonConverter>(_jsonConverterTypes.Count);
            foreach (var type in _jsonConverterTypes)
            {
                // nonPublic: true allows converters whose parameterless constructor is not public;
                // a type that is not a JsonConverter fails the cast with InvalidCastException.
                converters.Add((JsonConverter)(Activator.CreateInstance(type, nonPublic: true)
                                               ?? throw new InvalidOperationException($"Cannot create JSON converter {type}")));
            }

            return new NewtonsoftJsonSerializer(converters);
        }
    }
}
