/*
 * One chapter as seen by the current user, produced by MapGroupForRead for each of that user's
 * reading records on the chapter's published definition.
 */
using System.Collections.Generic;
using Abp.Application.Services.Dto;
using Peltafen.Compliance.Documents;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class PycChapterForReadDto : EntityDto<long>
    {
        public virtual DocumentDefinitionDto PublishedDocumentDefinition { get; set; }
        public virtual DocumentStatus Status { get; set; }
        /// <summary>
        /// Holds only the single record this entry was built from.
        /// </summary>
        public virtual ICollection<PycUserChapterDto> UserPublishedChapterRelationship { get; set; }
        /// <summary>
        /// Status name looked up in the Ldi localization source.
        /// </summary>
        public virtual string StatusNameTranslated { get; set; }

        public virtual int ChapterSequence { get; set; }

    }
}
