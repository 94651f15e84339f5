/*
 * Input to NewChapterVersion, which creates a definition of the source's document type and makes
 * it the chapter's actual one; a null Lang keeps the source language.
 */
using System;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class NewChapterVersionInputDto
    {
        public virtual long PycChapterId { get; set; }

        public virtual long DocumentDefinitionId { get; set; }

        public virtual DateTime NewEffectiveDate { get; set; }

        public virtual string Lang { get; set; }
    }
}
