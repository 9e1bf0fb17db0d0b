/*
 * Record of one view's template state: its view id, graphic symbol and leader family ids, template
 * leader references, nested product instances and document scale. Equality compares each member
 * under its own equality.
 */
#nullable enable

using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

public sealed record DwgTemplateProductState(
  ViewId ViewId,
  ConstantList<FamilyId> GraphicSymbolIds,
  ConstantList<FamilyId> LeaderIds,
  IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences,
  ConstantSet<ProductInstanceId> NestedProductInstances,
  PositiveScalar DocumentScale );
