/*
 * Paging request types: one adds sorting, the other a free-text filter.
 */
using Abp.Application.Services.Dto;

namespace Peltafen.Compliance.Dto
{
    public class PagedAndSortedInputDto : PagedAndSortedResultRequestDto
    {
    }

    public class PagedAndFilteredInputDto : PagedResultRequestDto
    {
        public string Filter { get; set; }
    }
}
