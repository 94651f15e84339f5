/*
 * Carries what CreateOrUpdatePycChapter writes to a chapter: Name and Descripcion go onto its
 * document type, while EffectiveDate and Lang go onto its current document definition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Peltafen.Compliance.Documents.Dto;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class CreateOrUpdatePycChapterInput
    {
        [Required]
        public virtual long PycGroupId { get; set; }
        /// <summary>
        /// Zero creates a new chapter; any other value loads and edits that chapter.
        /// </summary>
        public virtual long Id { get; set; }
        [Required]
        [MaxLength(215)]
        public virtual string Name { get; set; }
        [MaxLength(256)]
        public virtual string Descripcion { get; set; }
        [Required]
        public virtual int ChapterSequence { get; set; }
        [Required]
        public virtual DateTime EffectiveDate { get; set; }
        public virtual string Lang { get; set; }
        /// <summary>
        /// Null leaves existing permissions alone; otherwise every permission on the chapter's
        /// document type is deleted and replaced by this list.
        /// </summary>
        public virtual ICollection<UserDocumentTypeDto> ChapterPermissions { get; set; }
    }
}
