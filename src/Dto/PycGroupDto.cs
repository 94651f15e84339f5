/*
 * Group view from MapGroup with chapters in ChapterSequence order; only GetPycGroupsForAdmin fills
 * the four counters, so other callers see them as zero.
 */
using System;
using System.Collections.Generic;
using Abp.Application.Services.Dto;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto

{
    public class PycGroupDto : EntityDto<long>
    {
        public virtual int? TenantId { get; set; }
        public string Name { get; set; }
         public virtual string Description { get; set; }
        public virtual ICollection<PycChapterDto> Chapters { get; set;}

        public virtual DateTime? LastPublishedDate { get; set; }
        public virtual int ChaptersPendingToPublish { get; set; }
        public virtual int ChaptersPendingToValidate { get; set; }
        /// <summary>
        /// Users in the caller's tenant, counted once and copied to every group.
        /// </summary>
        public virtual int TotalTenantUsers { get; set; }
        /// <summary>
        /// Distinct users with at least one Read record in any chapter, so a user who read three
        /// chapters counts once.
        /// </summary>
        public virtual int UsersWhoConfirmedReading { get; set; }
        
    }
}
