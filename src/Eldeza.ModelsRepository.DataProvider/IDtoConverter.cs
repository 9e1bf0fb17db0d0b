/*
 * Converts values to and from a DTO type, either untyped through object or typed through the
 * generic subinterface.
 */
using System;

namespace Eldeza.ModelsRepository.DataProvider;

public interface IDtoConverter
{
    object ToDtoDirect(object value);

    object FromDtoDirect(object value);

    Type DtoType { get;}
}


public interface IDtoConverter<TValue, TDtoValue>: IDtoConverter
{
    TDtoValue ToDto(TValue sourceList);

    TValue FromDto(TDtoValue dtoObject);
}
