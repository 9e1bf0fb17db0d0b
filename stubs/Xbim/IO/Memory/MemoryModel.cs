// Stand-in for Xbim.IO.Memory.MemoryModel (Xbim toolkit, not served): reading a STEP file's schema
// from its header without loading the model.
using System.IO;
using System.Text.RegularExpressions;
using Xbim.Common.Step21;

namespace Xbim.IO.Memory
{
    public static class MemoryModel
    {
        /// <summary>
        /// The schema named in FILE_SCHEMA of the header; Unsupported when the header names none
        /// or one this toolkit does not read.
        /// </summary>
        public static XbimSchemaVersion GetStepFileXbimSchemaVersion(Stream stream)
        {
            using var reader = new StreamReader(stream, leaveOpen: true);
            string? line;
            var header = new System.Text.StringBuilder();
            while ((line = reader.ReadLine()) is not null)
            {
                header.AppendLine(line);
                if (line.Contains("ENDSEC;"))
                {
                    break;
                }
            }
            Match match = Regex.Match(header.ToString(), @"FILE_SCHEMA\s*\(\s*\(\s*'([^']*)'", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return XbimSchemaVersion.Unsupported;
            }
            return match.Groups[1].Value.Trim().ToUpperInvariant() switch
            {
                "IFC2X3" => XbimSchemaVersion.Ifc2X3,
                "IFC4" => XbimSchemaVersion.Ifc4,
                "IFC4X1" => XbimSchemaVersion.Ifc4x1,
                "IFC4X3" => XbimSchemaVersion.Ifc4x3,
                _ => XbimSchemaVersion.Unsupported
            };
        }
    }
}
