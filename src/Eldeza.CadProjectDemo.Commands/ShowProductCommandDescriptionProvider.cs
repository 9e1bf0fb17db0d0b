/*
 * Supplies the show-product command's description text from the navigation resource strings.
 */
using Eldeza.CadCommands;
using Eldeza.ProductViewsNavigation.Resources;

namespace Eldeza.CadProjectDemo.Commands;

public sealed class ShowProductCommandDescriptionProvider : ICommandDescriptionProvider {
    public string Description => Strings.ShowProduct;
}
