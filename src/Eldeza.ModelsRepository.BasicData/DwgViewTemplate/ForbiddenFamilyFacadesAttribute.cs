/*
 * Field attribute carrying the family facade types that field forbids. A null array is rejected,
 * and calling it with no arguments gives an empty list. FamilyFacadeTypes exposes the types as a
 * read-only list.
 */
#nullable enable

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

[AttributeUsage( AttributeTargets.Field )]
public sealed class ForbiddenFamilyFacadesAttribute : Attribute
{
  private readonly Type[] _familyFacadeTypes;


  public ForbiddenFamilyFacadesAttribute( [DisallowNull] params Type[] familyFacadeTypes )
  {
    Guard.ThrowIf.Argument.IsNull( familyFacadeTypes );
    _familyFacadeTypes = familyFacadeTypes;
  }


  public ReadOnlyList<Type> FamilyFacadeTypes => _familyFacadeTypes;
}
