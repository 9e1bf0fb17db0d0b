using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView;

/// <summary>
/// What saving a table view profile answers: the editor's column and group ids mapped to the ids
/// they were stored under, so the editor's copy buffers can follow them.
/// </summary>
public sealed record TableViewTranslationMap(ConstantDictionary<InstanceId, InstanceId> TranslationMap);
