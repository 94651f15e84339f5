/*
 * Paged, filtered query for FindUsers, returning users who hold PermissionRequired, matched by
 * user name.
 */
using Peltafen.Compliance.Documents;
using Peltafen.Compliance.Dto;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class FindChapterPermissionsInput:PagedAndFilteredInputDto
    {
        public virtual UserDocumentTypePermission PermissionRequired { get; set; }
    }
}
