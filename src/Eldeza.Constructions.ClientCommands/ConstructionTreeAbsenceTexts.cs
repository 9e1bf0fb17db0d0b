using System;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;

namespace Eldeza.Constructions.ClientCommands;

/// <summary>
/// The texts telling the user why a product has no construction tree.
/// </summary>
public static class ConstructionTreeAbsenceTexts
{
    /// <summary>
    /// The text for <paramref name="absence"/>.
    /// </summary>
    public static string Describe(ConstructionTreeAbsence absence)
    {
        return absence switch
        {
            ConstructionTreeAbsence.NoRootConstruction => Strings.NoRootConstruction,
            ConstructionTreeAbsence.SeveralRootConstructions => Strings.SeveralRootConstructions,
            _ => throw new ArgumentOutOfRangeException(nameof(absence), absence, null),
        };
    }
}
