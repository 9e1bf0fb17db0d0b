/*
 * Reads a transformed graphic view back from a stream.
 */
using System.IO;
using Eldeza.Mesh;

namespace Eldeza.CadProjectDemo.Commands;

public interface IMeshGraphicViewSerializer
{
    TransformedGraphicView Deserialize(Stream graphic);
}
