/*
 * Derives a repeatable IFC global id from text. The UTF-8 bytes are hashed with SHA-1, the first
 * 16 of the 20 hash bytes form a Guid, and StepGuidHelper converts that Guid to the compressed
 * base64 form. Equal strings therefore always give equal ids.
 */
using Eldeza.IfcImport.Primitives;
using System.Security.Cryptography;
using System.Text;
using Xbim.IO.Step21;

namespace Eldeza.IfcImportTool.Xbim5.Export;

internal static class IfcGlobalIdCreator
{
    private const int GuidByteSize = 16;

    public static StringIfcGuid CreateFromString(string value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        byte[] hashBytes = SHA1.HashData(Encoding.UTF8.GetBytes(value));
        var hashGuid = new Guid(hashBytes.AsSpan(0, GuidByteSize));
        string xbimGuid = StepGuidHelper.ConvertToBase64(hashGuid);

        return new StringIfcGuid(xbimGuid);
    }
}
