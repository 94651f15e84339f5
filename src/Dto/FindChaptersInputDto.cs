/*
 * Paged, sorted query for FindPycChapters, limited to one group's chapters; an empty Sorting falls
 * back to ChapterSequence order.
 */
using Abp.Runtime.Validation;
using Peltafen.Compliance.Dto;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class FindChaptersInputDto : PagedAndSortedInputDto, IShouldNormalize
    {
        public virtual long pycGroupId { get; set; }

        public void Normalize()
        {
            
        }
    }
}
