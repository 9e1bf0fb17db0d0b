/*
 * Lets the user pick a row of type T that passes fits from the given tables, and returns its
 * object as T or null. When current's type is one of the tables, the selection starts at that
 * type's source and at current's DbId.
 */
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Prisarix.Data;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog;

public static class CatalogPicker {
  const int NoRecord = -1;
  public static T? Pick<T>(this IDataSource dataSource, ImmutableArray<Type> tables, Func<T, bool> fits,
    Action<T> prepareNew, IDbObject? current = null) where T : class {
    Guard.ThrowIf.Argument.IsNull(dataSource)
      .ThrowIf.Argument.IsNull(fits)
      .ThrowIf.Argument.IsNull(prepareNew);
    var id = NoRecord;
    var currentType = current?.GetType();
    if (current is not null && tables.Contains(currentType!)) {
      dataSource.LastSelectedTypedSource = dataSource.DataTypedSources[currentType!];
      id = current.DbId;
    }
    // The callback shares this box and finally clears it, so prepareNew runs only while UserSelect
    // is in progress and later calls of the callback do nothing.
    var open = new StrongBox<bool>(true);
    try {
      return ((IItemObject?)dataSource.UserSelect(tables.ToArray(), row => row is T t && fits(t), TreeState.CurrentLevel,
        row => {
          if (open.Value && row is T t2) prepareNew(t2);
        }, id))?.Object as T;
    } finally {
      open.Value = false;
    }
  }
}
