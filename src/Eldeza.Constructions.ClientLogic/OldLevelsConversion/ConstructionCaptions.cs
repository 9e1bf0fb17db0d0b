using System.ComponentModel;
using Resources = Eldeza.Constructions.ClientLogic.Resources.Strings;


namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
///   Forms captions of constructions from their names and numbers.
/// </summary>
public static class ConstructionCaptions
{
   /// <summary>
   ///   Joins name and number with a space or returns just the name if the number is blank.
   /// </summary>
   [Localizable(false)]
   public static string JoinNameAndNumber(string name, string number)
   {
      Guard.ThrowIf.Argument.IsNull(name);
      Guard.ThrowIf.Argument.IsNull(number);
      return Join(name, number, " ");
   }


   /// <summary>
   ///   Formats a level followed by the name and number of its parent in parentheses.
   /// </summary>
   [Localizable(false)]
   public static string JoinLevelCaptionAndPlace(ProposedConstruction existingLevel)
   {
      Guard.ThrowIf.Argument.IsNull(existingLevel);
      return JoinNameAndNumber(existingLevel.Name, existingLevel.Number) +
               $" ({JoinParentNameAndNumber(existingLevel)})";
   }


   internal static string JoinParentNameAndNumber(ProposedConstruction existingLevel)
   {
      Guard.ThrowIf.Argument.IsNull(existingLevel);
      // The parent's name and number form the place in parentheses, so a level without a parent is
      // rejected.
      Guard.ThrowIf.Precondition.Failed(existingLevel.Parent != null, "An existing level stands in a construction");
      return JoinNameAndNumber(existingLevel.Parent!.Name, existingLevel.Parent.Number);
   }


   /// <summary>
   ///   Joins name and number with a no-break space or returns just the name if the number is blank.
   /// </summary>
   internal static string JoinNameAndNumberWithoutBreak(string name, string number)
   {
      Guard.ThrowIf.Argument.IsNull(name);
      Guard.ThrowIf.Argument.IsNull(number);
      // The no-break space keeps name and number on one line in wrapped text.
      return Join(name, number, "\u00A0");
   }


   private static string Join(string name, string number, string separator)
   {
      // A blank name is replaced by the untitled caption; the number is appended only when it is
      // not blank, e.g. "Level" and "2" give "Level 2".
      var untitledName = ObjectNames.OrUntitled(name);
      return string.IsNullOrWhiteSpace(number) ? untitledName : untitledName + separator + number;
   }


   [Localizable(false)]
   private const string NoBreakSpace = "\u00A0";
}
