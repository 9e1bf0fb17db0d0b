/*
 * Immutable dialog entry for a product instance, with its in-use flag.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog;

public sealed record ProductInstanceDialogItem(string Name, ProductInstanceId Id, bool InUse) : IAddingLeaderByTemplateDialogItem;
