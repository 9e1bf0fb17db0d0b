// Stand-in for Xbim.Ifc.XbimEditorCredentials (Xbim toolkit, not served): who edits a model;
// written into the header of saved files.
namespace Xbim.Ifc
{
    public sealed class XbimEditorCredentials
    {
        public string ApplicationDevelopersName { get; set; } = string.Empty;

        public string ApplicationFullName { get; set; } = string.Empty;

        public string ApplicationIdentifier { get; set; } = string.Empty;

        public string ApplicationVersion { get; set; } = string.Empty;

        public string EditorsFamilyName { get; set; } = string.Empty;

        public string EditorsGivenName { get; set; } = string.Empty;

        public string EditorsOrganisationName { get; set; } = string.Empty;
    }
}
