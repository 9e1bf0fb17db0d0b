using Newtonsoft.Json;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Core.Container;
using Eldeza.Infrastructure.Model.Json;
using System;
using System.Collections.Concurrent;

namespace Eldeza.ModelsRepository.DataProvider
{
    public sealed class ConcurrentJsonSerializerProvider:IConcurrentJsonSerializerProvider
    {
        private readonly ConstantList<Type> _jsonConverterTypes;
        public ConcurrentJsonSerializerProvider(IEldezaTypesProvider eldezaTypesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(eldezaTypesProvider);
            // Converter types are gathered once at construction from every type that carries
            // TypeJsonConverterAttribute, and they stay fixed for the life of the provider.
            _jsonConverterTypes=eldezaTypesProvider.TypesWithAttribute<TypeJsonConverterAttribute>().ToConstantList();
        }
    }
}
