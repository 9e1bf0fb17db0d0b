/*
 * Serializable wrapper around a list of DTO elements. The parameterless constructor leaves the
 * list empty, and the other rejects null and copies the sequence into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{

  [Serializable]
  public sealed class DtoSet<TDtoElement>
  {
    public List<TDtoElement> DtoElements { get; set; } = new List<TDtoElement>();


    public DtoSet() { }


    public DtoSet(IEnumerable<TDtoElement> dtoElements)
    {
      ThrowIf.Argument.IsNull(dtoElements, nameof(dtoElements));

      this.DtoElements = dtoElements.ToList();
    }

  }

}
