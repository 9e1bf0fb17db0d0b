/*
 * Holds one discrepancy in one of two shapes chosen by the constructor: a title with plain text,
 * or a title with same-level lines, advice and the outcome if ignored. The members of the unused
 * shape hold empty values instead of null.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Resources = Eldeza.Constructions.ClientLogic.Resources.Strings;


namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
///   Discrepancy of a construction after conversion: a title with either a text
///   or lines of same levels, advice and the outcome if it is ignored.
/// </summary>
public sealed class ConstructionDiscrepancy
{
   internal ConstructionDiscrepancy(string title, string text)
   {
      Guard.ThrowIf.Argument.IsNull(title);
      Guard.ThrowIf.Argument.IsNull(text);
      Title = title;
      Text = text;
      _sameLevelLines = ConstantList<SameLevelLine>.Empty;
      _advice = ConstantList<string>.Empty;
      OutcomeIfIgnored = string.Empty;
   }


   internal ConstructionDiscrepancy
   (
      string               title,
      ConstantList<SameLevelLine>  sameLevelLines,
      ConstantList<string>  advice,
      string               outcomeIfIgnored
   )
   {
      Guard.ThrowIf.Argument.IsNull(title);
      // The struct lists must be initialized instances; a default ConstantList fails the IsValid
      // check and throws.
      Guard.ThrowIf.Argument.IsStructNotInitialized(sameLevelLines.IsValid);
      Guard.ThrowIf.Argument.IsStructNotInitialized(advice.IsValid);
      Guard.ThrowIf.Argument.IsNull(outcomeIfIgnored);
      Title = title;
      Text = string.Empty;
      _sameLevelLines = sameLevelLines;
      _advice = advice;
      OutcomeIfIgnored = outcomeIfIgnored;
   }


   public string Title { get; }


   public string Text { get; }


   public string OutcomeIfIgnored { get; }


   private readonly ConstantList<SameLevelLine> _sameLevelLines;
   private readonly ConstantList<string> _advice;
}
