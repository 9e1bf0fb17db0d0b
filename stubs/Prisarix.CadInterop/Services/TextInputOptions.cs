// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the options of a keyword or text prompt.
using System;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// What a keyword or text prompt accepts, combined as flags.
    /// </summary>
    [Flags]
    public enum TextInputOptions
    {
        Default = 0,
        AllowEmpty = 1,
        AllowZero = 2,
        NoUppercaseLetters = 4,
        RejectNullInput = 8,
        RestrictUserInputToSpecificValues = 16,
        UseDefaultValueOnInvalidInput = 32
    }
}
