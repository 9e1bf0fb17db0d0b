/*
 * Prepares, once per application scope, the data for loading external line types: the names of the
 * LineType values whose source attribute marks them as external and unloadable, and the path of
 * the line type definition file under the local application data folder.
 */
using System.IO;
using System.Linq;
using Eldeza.Application;
using Eldeza.CadPlatform.Drawing;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentLineTypeLoader : IConcurrentLineTypeLoader
{
    private readonly string _lineTypeFile;
    private readonly ConstantList<string> _lineTypeNames;

    public ConcurrentLineTypeLoader(IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);

        // The names come from the enum attributes, so adding a LineType value with this source
        // adds its name to the list.
        _lineTypeNames = EnumUtils.GetValuesWithAttributeOrThrow<LineType, LineTypeSourceAttribute>()
                                  .Where(value => value.Attribute.LineTypeSource == LineTypeSource.ExternalAndUnloadable)
                                  .Select(value => value.Attribute.Name)
                                  .ToConstantList();

        // For example, a local app data folder of C:\Data gives C:\Data\common\Lines\CW_Lines.lin
        // on Windows.
        _lineTypeFile = Path.Combine(applicationInformation.LocalAppDataFolder,
                                     "common",
                                     "Lines",
                                     "CW_Lines.lin");
    }
}
