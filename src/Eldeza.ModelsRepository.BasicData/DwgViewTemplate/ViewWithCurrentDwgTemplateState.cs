/*
 * Record pairing a view's current DWG template product and document scale with its camera
 * transformation. It also holds the product instances excluded from leader or graphic symbol
 * application by view templates, and every product instance id in the product.
 */
#nullable enable

using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

public sealed record ViewWithCurrentDwgTemplateState(
  ProductId DwgTemplateProductId,
  PositiveScalar DocumentScale,
  TransformationMatrixStruct ViewCameraTransformation,
  ConstantSet<ProductInstanceId> ExcludesFromApplyingLeadersByViewTemplates,
  ConstantSet<ProductInstanceId> ExcludesFromApplyingGraphicSymbolByViewTemplates,
  ConstantSet<ProductInstanceId> AllProductInstanceIdsInProduct );
