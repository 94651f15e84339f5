/*
 * Input to CreateOrUpdatePycGroup: an Id of zero creates a group in the caller's tenant, any other
 * Id overwrites that group's name and description.
 */
using System.ComponentModel.DataAnnotations;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class CreateOrUpdatePycGroupInput
    {
        public virtual long Id { get; set; }
        [Required]
        [MaxLength(215)]
        public virtual string Name { get; set; }
        [MaxLength(256)]
        public virtual string Descripcion { get; set; }
    }
}
