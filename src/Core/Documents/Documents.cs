/*
 * Defines document types, their dated and language-tagged definitions, per-user read or edit
 * rights on a type, and question and answer pairs, with the DTOs that mirror them; entities refer
 * to each other only by id.
 */
using Abp.Application.Services.Dto;
using Abp.Domain.Entities;

namespace Peltafen.Compliance.Documents
{
    /// <summary>
    /// PendingToRead is 0, so a new record defaults to it.
    /// </summary>
    public enum DocumentStatus { PendingToRead, Read }

    /// <summary>
    /// Read is 0, so it is the default permission.
    /// </summary>
    public enum UserDocumentTypePermission { Read, Edit }

    public class DocumentType : Entity<long>
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class DocumentDefinition : Entity<long>
    {
        public long DocumentTypeId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string Lang { get; set; }
    }

    public class UserDocumentType : Entity<long>
    {
        public long UserId { get; set; }
        public long DocumentTypeId { get; set; }
        public UserDocumentTypePermission Permission { get; set; }
    }

    public class UserTest
    {
        public long QuestionId { get; set; }
        public long AnswerId { get; set; }
    }

    public class DocumentTypeDto : EntityDto<long>
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class DocumentDefinitionDto : EntityDto<long>
    {
        public DateTime EffectiveDate { get; set; }
        public string Lang { get; set; }
    }

    /// <summary>
    /// Inherits QuestionId and AnswerId unchanged; AnswerSelectedInputDto below adds nothing
    /// further.
    /// </summary>
    public class UserTestDto : UserTest
    {
    }
}

namespace Peltafen.Compliance.Documents.Dto
{
    public class UserDocumentTypeDto
    {
        public long UserId { get; set; }
        /// <summary>
        /// Carries the user name beside the id, which UserDocumentType lacks.
        /// </summary>
        public string UserName { get; set; }
        public UserDocumentTypePermission Permission { get; set; }
    }

    public class AnswerSelectedInputDto : UserTestDto
    {
    }
}
