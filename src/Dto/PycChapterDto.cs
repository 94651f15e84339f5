/*
 * Chapter view built by MapChapter, pairing the actual and published document definitions with the
 * reading records that point at the published one.
 */
using System.Collections.Generic;
using Abp.Application.Services.Dto;
using Peltafen.Compliance.Documents;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class PycChapterDto : EntityDto<long>
    {
        /// <summary>
        /// When its Id differs from PublishedDocumentDefinition's, the chapter counts as pending to
        /// publish in GetPycGroupsForAdmin.
        /// </summary>
        public virtual DocumentDefinitionDto ActualDocumentDefinition { get; set; }
        public virtual DocumentDefinitionDto PublishedDocumentDefinition { get; set; }
        public virtual ICollection<PycUserChapterDto> UserPublishedChapterRelationship { get; set; }
        public virtual DocumentTypeDto DocumentType { get; set; }

        public virtual int  ChapterSequence { get; set; }

        /// <summary>
        /// Counts reading records on the published definition whose status is Read.
        /// </summary>
        public virtual int UsersWhoConfirmedReading { get; set; }
    }
}
