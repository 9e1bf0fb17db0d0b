/*
 * Declares a product instance with its product, level reference and system.
 */
using Eldeza.Api.Model.Models;

namespace Eldeza.Api.Model.Cds
{
    public interface ICdsProductInstance : IPropertyContainer
    {
        ICdsProduct Product { get; }

        CdsAttachedInstanceIdReference Level { get; set; }

        ICdsSystem System { get; set; }
    }
}
