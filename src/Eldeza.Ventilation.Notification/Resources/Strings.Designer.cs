using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.Notification.Resources
{
    /// <summary>
    /// The texts of the ventilation warnings, read from the embedded Strings resource; the named
    /// placeholders of a text are filled in the order of the method's arguments.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Strings
    {
        private static global::System.Resources.ResourceManager? resourceMan;

        /// <summary>
        /// The resource manager of the embedded Eldeza.Ventilation.Notification.Resources.Strings.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager(
                "Eldeza.Ventilation.Notification.Resources.Strings", typeof(Strings).Assembly);

        internal static global::System.Globalization.CultureInfo? Culture { get; set; }

        /// <summary>
        /// A bad ventilation connection: its status, the instance name and its position in millimetres.
        /// </summary>
        internal static string VentilationError(object status, object name, object x, object y, object z) =>
            Format("VentilationError", new Dictionary<string, int> { { "status", 0 }, { "name", 1 }, { "x", 2 }, { "y", 3 }, { "z", 4 } },
                status, name, x, y, z);

        /// <summary>
        /// A break in a ventilation system: the last element before it, the product and the position in millimetres.
        /// </summary>
        internal static string BreakInVentilationSystemFound(object lastElementName, object productName, object x, object y, object z) =>
            Format("BreakInVentilationSystemFound",
                new Dictionary<string, int> { { "lastElementName", 0 }, { "productName", 1 }, { "x", 2 }, { "y", 3 }, { "z", 4 } },
                lastElementName, productName, x, y, z);

        /// <summary>
        /// The outdated linear volumes, their quoted names joined in one text.
        /// </summary>
        internal static string OutdatedLinearVolumesDetected(object names) =>
            Format("OutdatedLinearVolumesDetected", new Dictionary<string, int> { { "names", 0 } }, names);

        /// <summary>
        /// The title of the action that updates every listed linear volume.
        /// </summary>
        internal static string UpdateAll => GetString("UpdateAll");

        private static string GetString(string name) =>
            ResourceManager.GetString(name, Culture)
            ?? throw new NullReferenceException($"Resource string {name} is null");

        private static string Format(string name, Dictionary<string, int> placeholders, params object[] arguments)
        {
            foreach (var argument in arguments)
            {
                ThrowIf.Argument.IsNull(argument, nameof(arguments));
            }

            return string.Format(
                global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(GetString(name), placeholders), arguments);
        }
    }
}
