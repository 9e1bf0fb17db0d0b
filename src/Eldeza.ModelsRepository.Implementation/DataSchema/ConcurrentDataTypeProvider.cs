/*
 * Carries a fixed list of types for the data-type schema to read; the constructor rejects a list
 * struct that was never initialized, so Types is always a valid list.
 */
using System;
using Prisarix.Common;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Implementation.DataSchema
{
    internal sealed class ConcurrentDataTypeProvider : IConcurrentDataTypeProvider<Objects.DataTypeAttribute>
    {
        internal ConcurrentDataTypeProvider(ConstantList<Type> types)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(types.IsValid, nameof(types));
            Types = types;
        }

        public ConstantList<Type> Types { get; }
    }
}
