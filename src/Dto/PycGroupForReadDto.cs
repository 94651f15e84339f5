/*
 * Group as shown to a reader, listing only chapters where the current user has a reading record;
 * GetPycGroupsForRead drops groups left without chapters.
 */
using Abp.Application.Services.Dto;
using System;
using System.Collections.Generic;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class PycGroupForReadDto : EntityDto<long>
    {
        public virtual int? TenantId { get; set; }
        public string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual ICollection<PycChapterForReadDto> Chapters { get; set; }

        public virtual DateTime? LastPublishedDate { get; set; }

    }
}
