/*
 * Formats a FilePath as its FullPath text.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FilePathToStringConverter : ToStringConverter<FilePath>
{
    protected override string ConvertInner(FilePath filePath)
    {
        // The null check runs before FullPath is read.
        Guard.ThrowIf.Argument.IsNull(filePath);
        return filePath.FullPath;
    }
}
