using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;

//record
public sealed record ProductSingleFamilyMultipleInstancesConflictData(
    IProductData Product,
    ConstantList<IFamilyData> Families
):IProductFamilyExclusivityViolationConflictData, ISingleFamilyMultipleInstancesConflictData;
