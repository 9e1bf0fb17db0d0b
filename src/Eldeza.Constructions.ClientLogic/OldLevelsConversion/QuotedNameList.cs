using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;
using System.ComponentModel;
using System.Text;
using Eldeza.Constructions.ClientLogic.Resources;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;


/// <summary>
/// Provides human-readable representations of names.
/// </summary>
public static class QuotedNameList
{
   /// <summary>
   /// Defines how many names are shown in remarks.
   /// </summary>
   private const int ShownNameCountInRemark = 3;
   /// <summary>
   /// The separator is fixed text that is not translated, unlike the sentences built around it.
   /// </summary>
   [Localizable(false)]
   private const string NameSeparator = ", ";

   /// <summary>
   /// Compiles a human-readable description containing the first paragraph names.
   /// </summary>
   /// <param name="firstNames">The subset of remained names.</param>
   /// <param name="nameCount">The actual number of all names the remaining names are a subset of.</param>
   public static string JoinFirst(ReadOnlyList<string> firstNames, int nameCount)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(firstNames.IsValid);
      // A negative count of other names would make no sense, so the shown names cannot outnumber
      // all names.
      Guard.ThrowIf.Precondition.Failed(firstNames.Count <= nameCount, "The first names are a part of all names");

      return AddCountOfOtherNames(JoinQuoted(firstNames, firstNames.Count), nameCount - firstNames.Count);
   }

   /// <summary>
   /// Compiles a human-readable description containing the first paragraph names.
   /// </summary>
   internal static string Join(ReadOnlyList<string> names)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(names.IsValid);

      // At most three names are quoted; for five names the text adds that there are two more.
      return AddCountOfOtherNames(JoinQuoted(names, ShownNameCountInRemark), names.Count - ShownNameCountInRemark);
   }

   /// <summary>
   /// Compiles a human-readable description of alternative names.
   /// </summary>
   internal static string JoinAlternatives(ReadOnlyList<string> names)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(names.IsValid);
      Guard.ThrowIf.Precondition.Failed(names.Count > 0, "Alternatives contain at least one name");

      return JoinWithLast(names, name => Strings.QuotedName(name), (otherNames, lastName) => Strings.NamesOrLast(otherNames, lastName));
   }

   /// <summary>
   /// Compiles a human-readable enumeration of named values.
   /// </summary>
   internal static string JoinQuotedEnumeration(ReadOnlyList<string> quotedItems)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(quotedItems.IsValid);
      Guard.ThrowIf.Precondition.Failed(quotedItems.Count > 0, "An enumeration contains at least one item");

      return JoinWithLast(quotedItems, quotedItem => quotedItem, (otherItems, lastItem) => Strings.ValuesAndLast(otherItems, lastItem));
   }

   /// <summary>
   /// Compiles a human-readable description from a collection of named objects, showing no more than
   /// <see cref="ShownNameCountInRemark"/> names.
   /// </summary>
   private static string JoinWithLast(ReadOnlyList<string> items, Func<string, string> showItem, Func<string, string, string> joinLastItem)
   {
      // A single item or more than three items get no final conjunction; more than three end with
      // the count of the rest instead.
      if ((items.Count == 1) || (items.Count > ShownNameCountInRemark))
      {
         return AddCountOfOtherNames(JoinItems(items, ShownNameCountInRemark, showItem), items.Count - ShownNameCountInRemark);
      }

      // For two or three items all but the last are joined by commas, and the last is attached by
      // the localized conjunction.
      string otherNames = JoinItems(items, items.Count - 1, showItem);
      return joinLastItem(otherNames, showItem(items[items.Count - 1]));
   }

   private static string AddCountOfOtherNames(string shownNames, int otherNameCount)
   {
      // Zero or a negative count, as with fewer names than can be shown, adds no note.
      if (otherNameCount <= 0)
      {
         return shownNames;
      }

      return Strings.NamesAndMore(shownNames, otherNameCount);
   }

   /// <summary>
   /// Compiles a human-readable description from a collection of named objects, showing no more than <paramref
   /// name="count"/> names.
   /// </summary>
   private static string JoinQuoted(ReadOnlyList<string> names, int count)
   {
      return JoinItems(names, count, name => Strings.QuotedName(name));
   }

   private static string JoinItems(ReadOnlyList<string> items, int count, Func<string, string> showItem)
   {
      var result = new StringBuilder();
      // The loop stops at whichever limit comes first, so a count larger than the list is
      // harmless.
      for (int ind = 0; ind < items.Count && ind < count; ind++)
      {
         if (ind > 0)
         {
            result.Append(NameSeparator);
         }

         result.Append(showItem(items[ind]));
      }

      return result.ToString();
   }
}
