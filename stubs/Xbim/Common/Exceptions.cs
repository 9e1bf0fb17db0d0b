// Stand-in for Xbim.Common.Exceptions (Xbim toolkit, not served).
using System;

namespace Xbim.Common.Exceptions
{
    /// <summary>An error raised by the toolkit (bad file, bad model use).</summary>
    public class XbimException : Exception
    {
        public XbimException(string message)
            : base(message)
        {
        }
    }
}
