/*
 * Maps each construction kind to its conversion role: levels stay levels, buildings and folders
 * act as buildings, and both kinds of parents act as buildings parents.
 */
using System.ComponentModel;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Resources = Eldeza.Constructions.ClientLogic.Resources.Strings;


namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
///   Maps construction kinds to their roles in conversion.
/// </summary>
internal static class ConversionRoles
{
   internal static ConversionRole Of(ConstructionKind kind)
      => kind switch
      {
         ConstructionKind.Level => ConversionRole.Level,
         ConstructionKind.Building or ConstructionKind.Folder => ConversionRole.Building,
         ConstructionKind.BuildingsParent or ConstructionKind.FoldersParent => ConversionRole.BuildingsParent,
         _ => throw new InvalidEnumArgumentException("kind", (int) kind, typeof(ConstructionKind))
      };
}
