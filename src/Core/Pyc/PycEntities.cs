/*
 * Holds compliance groups per tenant, their ordered chapters, each tied to a document type and to
 * a working and a published definition, and each user's reading status and answers for a
 * definition.
 */
using Abp.Domain.Entities;
using Peltafen.Compliance.Documents;

namespace Peltafen.Compliance.Pyc
{
    public class PycGroup : Entity<long>, IMayHaveTenant
    {
        public int? TenantId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime? LastPublishedDate { get; set; }
    }

    public class PycChapter : Entity<long>
    {
        public long PycGroupId { get; set; }
        public long DocumentTypeId { get; set; }
        public long ActualDocumentDefinitionId { get; set; }
        /// <summary>
        /// Nullable so a chapter can lack a published definition while the working one moves ahead.
        /// </summary>
        public long? PublishedDocumentDefinitionId { get; set; }
        public int ChapterSequence { get; set; }
    }

    public class PycUserChapter : Entity<long>
    {
        public long UserId { get; set; }
        public long DocumentDefinitionId { get; set; }
        public DocumentStatus DocumentStatus { get; set; }
        public bool CompleteTest { get; set; }
        public List<UserTest> UserTests { get; set; } = [];
    }
}
