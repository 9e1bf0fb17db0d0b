using System.Text;


namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
///   Forms keys of construction names for identification matching:
///   drops whitespace and dashes and lowers the case of the other characters.
/// </summary>
internal static class ConstructionNameKeys
{
   internal static string ToNameKey(string name)
   {
      Guard.ThrowIf.Argument.IsNull(name);
      var sb = new StringBuilder(name.Length);
      foreach(var ch in name)
      {
         // Whitespace and the dash and hyphen variants below are dropped so that spacing and dash
         // style do not affect matching.
         if(char.IsWhiteSpace(ch))
            continue;
         switch(ch)
         {
            case '-':
            case '‐':
            case '‑':
            case '‒':
            case '–':
            case '—':
               continue;
         }
         // Invariant lowering keeps the key independent of the current culture.
         sb.Append(char.ToLowerInvariant(ch));
      }
      return sb.ToString();
   }
}
