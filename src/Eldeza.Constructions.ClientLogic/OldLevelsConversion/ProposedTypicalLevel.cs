using System.Collections.Generic;
using Eldeza.Constructions.ClientLogic.Resources;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;


/// <summary>
/// Describes a set of coinciding levels created in place of an old typical level.
/// </summary>
/// <remarks>
/// A typical level of a MIP building is duplicated on several consecutive levels added to a new building. Unlike the
/// sources of levels created in place of old levels, levels of a typical level can have different options if they are located
/// in different buildings of the new product.
/// </remarks>
public sealed class ProposedTypicalLevel
{
   /// <summary>
   /// The number of the old typical level.
   /// </summary>
   private int? _number;

   /// <summary>
   /// Gets the levels replacing a typical level on a building.
   /// </summary>
   /// <returns>
   /// The coinciding levels are listed in their vertical order on the top-down building.
   /// </returns>
   public IReadOnlyList<ProposedConstruction> Levels => _levels;

   /// <summary>
   /// Gets the levels replacing a typical level.
   /// </summary>
   /// <returns>
   /// The coinciding levels having different options are listed in the order they are described by their sources.
   /// </returns>
   public IReadOnlyList<ProposedConstruction> DistinctLevels => _distinctLevels;

   /// <summary>
   /// Gets the name of the typical level.
   /// </summary>
   public string Name => _number is int number ? Strings.NumberedTypicalLevelName(number) : Strings.TypicalLevelName;

   /// <summary>
   /// Gets a value indicating whether the typical level has a number.
   /// </summary>
   /// <param name="number">
   /// When this method returns, contains the number of the typical level,
   /// or <c>0</c> if the typical level has no number. This parameter is passed uninitialized.
   /// </param>
   /// <returns>
   /// <see langword="true" /> if the typical level has a number; otherwise, <see langword="false" />.
   /// </returns>
   public bool TryGetNumber(out int number)
   {
      // A typical level without a number yields zero, so callers must check the result instead of
      // the number.
      number = _number.GetValueOrDefault();
      return _number.HasValue;
   }

   /// <summary>
   /// Gets a value indicating whether the coinciding levels have different options.
   /// </summary>
   internal bool HasDifferentOptions { get; private set; }

   /// <summary>
   /// Both lists are cleared together so the distinct levels always stay a subset of all levels.
   /// </summary>
   internal void ClearLevels()
   {
      _levels.Clear();
      _distinctLevels.Clear();
   }

   internal void AddLevel(ProposedConstruction level, bool isFirstOfCoincidingLevels)
   {
      Guard.ThrowIf.Argument.IsNull(level);

      _levels.Add(level);
      if (isFirstOfCoincidingLevels)
      {
         // Only the first of each group of coinciding levels represents its options, so later
         // coinciding levels are not compared.
         _distinctLevels.Add(level);
      }
   }

   /// <summary>
   /// The options are compared again on every refresh because the levels may have been cleared and
   /// added anew since.
   /// </summary>
   internal void Refresh(int? number)
   {
      _number = number;
      HasDifferentOptions = HaveDistinctLevelsDifferentOptions();
   }

   private bool HaveDistinctLevelsDifferentOptions()
   {
      // The first distinct level serves as the prototype, so at least one level must have been
      // added before a refresh.
      var prototypeOptions = CustomOptionSet.OfLevelWithCoincidingLevels(_distinctLevels[0]);
      foreach (ProposedConstruction level in _distinctLevels)
      {
         // A single differing option set is enough; comparing the prototype with itself costs one
         // extra step but never gives a false result.
         if (prototypeOptions.Equals(CustomOptionSet.OfLevelWithCoincidingLevels(level)) == false)
         {
            return true;
         }
      }

      return false;
   }

   private readonly List<ProposedConstruction> _levels = new();
   private readonly List<ProposedConstruction> _distinctLevels = new();
}
