using Eldeza.CommonValueObjects;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView;

/// <summary>
/// Профиль табличного вида: столбцы, корневые группы строк, контроль содержимого и шаблоны выгрузки.
/// </summary>
public sealed record TableViewProfile(string Name,
                                      ConstantList<ColumnInfo> Columns,
                                      ConstantList<TableViewGroup> RootGroups,
                                      TableViewContentControl ContentControl,
                                      bool HideEmptyColumnsInEditor,
                                      int GlobalCounterInitialValue,
                                      FilePath ExportToWordTemplate,
                                      FilePath ExportToDwgTemplate,
                                      FilePath TitlePageTemplate,
                                      FilePath FirstPageTemplate,
                                      FilePath SubsequentPagesTemplate);
