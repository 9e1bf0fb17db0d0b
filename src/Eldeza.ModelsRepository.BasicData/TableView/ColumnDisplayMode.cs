/*
 * Lists how a table-view column is shown: in both the table view and the document, only in the
 * table view, or not at all.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    [DataEnum("A2431656-1FC9-49C4-AD14-9746F11F6AE6", false)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.ColumnDisplayMode))]
    public enum ColumnDisplayMode
    {
        /// <summary>
        /// Every member passes LocalizeMode.None, and the constant numbers equal the integer values
        /// 0 to 2.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("DisplayInTableViewAndDocument", LocalizeMode.None)]
        DisplayInTableViewAndDocument = 0,
        [DataEnumConstantName(1)]
        [LocalizeEnumMember("DisplayOnlyInTableView", LocalizeMode.None)]
        DisplayOnlyInTableView = 1,
        [DataEnumConstantName(2)]
        [LocalizeEnumMember("DoNotDisplay", LocalizeMode.None)]
        DoNotDisplay = 2
    }
}
