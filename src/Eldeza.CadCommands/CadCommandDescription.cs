/*
 * Holds a command's group, name and description for derived command types. The description text is
 * read once, at construction, from a provider object created from the given type.
 */
using Prisarix;
using System;

namespace Eldeza.CadCommands
{
    public abstract class CadCommandDescription
    {
        protected CadCommandDescription(
            string group,
            string name,
            Type descriptionProviderType)
        {
            Guard.ThrowIf.Argument.IsNull(group, nameof(group));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(descriptionProviderType, nameof(descriptionProviderType));

            Group = group;
            Name = name;
            // Activator.CreateInstance needs a parameterless constructor on the type, and the cast
            // below fails with InvalidCastException unless the type implements
            // ICommandDescriptionProvider.
            var descriptionProvider = Activator.CreateInstance(descriptionProviderType);

            Guard.ThrowIf.Variable.IsNull(descriptionProvider, nameof(descriptionProvider));

            Description = ((ICommandDescriptionProvider)descriptionProvider).Description;
        }

        public string Group { get; }

        public string Name { get; }

        public string Description { get; }
    }
}
