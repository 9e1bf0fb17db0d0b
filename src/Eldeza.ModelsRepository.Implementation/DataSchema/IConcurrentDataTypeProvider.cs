/*
 * Exposes a constant list of types tied to a data-type attribute type parameter.
 */
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;

namespace Eldeza.ModelsRepository.Implementation.DataSchema;

internal interface IConcurrentDataTypeProvider<TDataTypeAttribute>
    where TDataTypeAttribute : Attribute, IDataTypeAttribute
{
    ConstantList<Type> Types { get; }
}
