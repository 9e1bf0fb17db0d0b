/*
 * The check symbol ends with a space, so it can be placed straight in front of a menu label.
 */
namespace Eldeza.CadProjectDemo.Commands;

public static class SpecialSymbols
{
    public const string CheckSymbol = "✓ ";
}
