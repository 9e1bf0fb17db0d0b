/*
 * Supplies the editor and application identity that IfcModelProvider passes to xBIM when it opens
 * or creates an IFC store. Each call returns a new XbimEditorCredentials filled from the constants
 * below, so callers never share one instance.
 */
using Xbim.Ifc;

namespace Eldeza.IfcImportTool.Xbim5
{
    public static class EditorCredentialsProvider
    {
        private const string ApplicationDevelopersName = "Eldeza";
        private const string ApplicationFullName = "Eldeza BIM";
        /// <summary>
        /// The identifier and version are fixed literals and are not read from the assembly.
        /// </summary>
        private const string ApplicationIdentifier = "No";
        private const string ApplicationVersion = "1.0";
        private const string EditorsFamilyName = "ImporterGraphicToDatabase";
        private const string EditorsGivenName = "ImporterGraphicToDatabase";
        private const string EditorsOrganisationName = "ImporterGraphicToDatabase";

        public static XbimEditorCredentials Provide()
            => new()
            {
                ApplicationDevelopersName = ApplicationDevelopersName,
                ApplicationFullName = ApplicationFullName,
                ApplicationIdentifier = ApplicationIdentifier,
                ApplicationVersion = ApplicationVersion,
                EditorsFamilyName = EditorsFamilyName,
                EditorsGivenName = EditorsGivenName,
                EditorsOrganisationName = EditorsOrganisationName
            };
    }
}
