using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Splits a table view mask into the mask editor's pieces and builds the mask back from them.
/// </summary>
internal interface IConcurrentTableViewMaskToSubstringsConverter
{
    ConstantList<IMaskSubstring> SplitToSubstrings(MaskWithDependencies mask, CountersNames countersNames);

    MaskWithDependencies BuildTableViewMask(ConstantList<IMaskSubstring> maskSubstrings);
}
