/*
 * Copies a project command attribute's group, name, description provider type and command type
 * into a new ProjectCadCommandDescription, in that constructor order. A null attribute is refused
 * by the guard before any property is read.
 */
using Eldeza.CadCommands.Attributes;
using System;

namespace Eldeza.CadCommands.Implementation.Project
{
    internal static class ProjectCadCommandAttributeExtensions
    {
        internal static ProjectCadCommandDescription ToProjectCadCommandDescription(
            this ProjectCadCommandAttribute commandAttribute)
        {
            Guard.ThrowIf.Argument.IsNull(commandAttribute);

            string group = commandAttribute.Group;
            string name = commandAttribute.Name;
            Type descriptionProviderType = commandAttribute.DescriptionProviderType;
            var type = commandAttribute.Type;

            return new ProjectCadCommandDescription(group, name, descriptionProviderType, type);
        }
    }
}
