/*
 * One user's reading record for a document definition, created when a chapter is published and set
 * to Read with CompleteTest once SaveAssessment stores answers.
 */
using System.Collections.Generic;
using Abp.Application.Services.Dto;
using Peltafen.Compliance.Documents;

namespace Peltafen.Compliance.Pyc.Application.Shared.Dto
{
    public class PycUserChapterDto:EntityDto<long>
    {
        public virtual long UserId { get; set; }

        public virtual long DocumentDefinitionId { get; set; }

        public virtual DocumentStatus DocumentStatus { get; set; }

        public virtual ICollection<UserTestDto> UserTests { get; set; }

        public virtual bool CompleteTest { get; set; }
    }
}
