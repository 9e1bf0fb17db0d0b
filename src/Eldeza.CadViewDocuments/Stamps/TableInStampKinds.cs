using System;
using System.Collections.Generic;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Holds the kinds of table data by their data types.
/// <see cref="ITableInStampKinds"/>.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed partial class TableInStampKinds : ITableInStampKinds
{
    private readonly ConstantDictionary<Type, ITableInStampKind> _kindsByDataType;

    /// <summary>
    /// Initializes an instance which holds <paramref name="kinds"/> by their data types.
    /// </summary>
    public TableInStampKinds(IReadOnlyList<ITableInStampKind> kinds)
    {
        Guard.ThrowIf.Argument.IsNull(kinds, nameof(kinds));

        // One kind per data type; the keys come from each kind's DataType, that is its
        // TTableInStampData type.
        _kindsByDataType = kinds.ToConstantDictionary(kind => kind.DataType);
    }
}
