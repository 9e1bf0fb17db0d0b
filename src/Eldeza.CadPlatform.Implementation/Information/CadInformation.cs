/*
 * Works out which CAD platform the current process belongs to. It matches the process name against
 * the process-name attribute on each public static field of the platform enum type. The first
 * field whose attribute name is a case-insensitive prefix of the process name wins, and that
 * field's enum value is returned.
 */
using System.Diagnostics;
using System.Reflection;
using Eldeza.CadPlatform.Information;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Information;

/// <summary>
///    CAD-information.
/// </summary>
public static class CadInformation 
{
   /// <summary>
   ///    Get the current platform.
   /// </summary>
   /// <returns>The current platform.</returns>
   public static Eldeza.CadPlatform.Information.CadPlatform GetPlatform()
   {
      var processName = Process.GetCurrentProcess().ProcessName;

      foreach (var field in typeof(Eldeza.CadPlatform.Information.CadPlatform).GetFields(BindingFlags.Static | BindingFlags.Public))
      {
         Guard.ThrowIf.Argument.IsNull(field, "field");

         // Fields without the attribute are skipped. The match is a prefix test under the current
         // culture that ignores case, so a process named CadAppX matches an attribute name cadapp.
         // If several fields match, the first one returned by reflection wins.
         if (field.GetCustomAttribute<CadProcessNameAttribute>() is { } cadProcessName && processName.StartsWith(cadProcessName.Name, StringComparison.CurrentCultureIgnoreCase))
         {
            var value = field.GetValue(null);

            Guard.ThrowIf.Argument.IsNull(value, "value");

            return (Eldeza.CadPlatform.Information.CadPlatform)value;
         }
      }

      // Reached when no attributed field matches the process name, for example when the code runs
      // inside a host process with an unrelated name.
      throw new Exception("Cannot find out CAD platform!");
   }
}
