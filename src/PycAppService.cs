/*
 * Manages compliance groups, their chapters and each user's reading of published chapters. A
 * chapter points at a document type, an actual definition that is edited, and a published
 * definition that readers see; publishing copies actual into published and creates a reading
 * record for every user with Read permission on the type. MapGroup, MapChapter and MapDefinition
 * rebuild views by querying the repositories, and the admin and reader views derive counts or
 * per-user chapter lists from those results. Users later answer the chapter's test through
 * SaveAssessment, which marks their record as Read.
 */
using Abp.Application.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using Peltafen.Compliance.Pyc.Application.Shared.Dto;
using Abp.Application.Services.Dto;
using Abp.Dependency;
using Peltafen.Compliance.Documents.Dto;
using Peltafen.Compliance.Documents;
using System.Linq.Dynamic.Core;
using Abp.Domain.Repositories;
using Abp.Linq.Extensions;
using Peltafen.Compliance.Authorization.Users;

namespace Peltafen.Compliance.Pyc.Application.Shared
{
    internal class Consts
    {
        public const string LocalizationSourceName = "Ldi";

    }

    /// <summary>
    /// Registered as transient and exposed as an application service.
    /// </summary>
    public interface IPycAppService : IApplicationService, ITransientDependency
    {
        Task<ListResultDto<PycGroupDto>> GetPycGroups();

        Task<ListResultDto<PycGroupDto>> GetPycGroupsForAdmin();

        Task<PagedResultDto<PycChapterDto>> FindPycChapters(FindChaptersInputDto input);

        Task<ListResultDto<PycGroupForReadDto>> GetPycGroupsForRead();
        Task<PycGroupForReadDto> GetPycGroupForRead(EntityDto<long> input);

        Task<PycGroupDto> CreateOrUpdatePycGroup(CreateOrUpdatePycGroupInput input);

        Task DeletePycGroup(EntityDto<long> input);

        Task<PycChapterDto> CreateOrUpdatePycChapter(CreateOrUpdatePycChapterInput input);

        Task DeletePycChapter(EntityDto<long> input);

        Task PublishChapter(EntityDto<long> input);
        Task PublishGroup(long pycGroupId);

        Task<PycChapterDto> NewChapterVersion(NewChapterVersionInputDto input);

        Task<PagedResultDto<UserDocumentTypeDto>> FindUsers(FindChapterPermissionsInput input);
        Task SaveAssessment(List<AnswerSelectedInputDto> input, long pycUserChapterId);
    }

    /// <summary>
    /// Repositories are set by property injection, so they are null until the container fills them.
    /// </summary>
    public class PycAppService : ApplicationService, IPycAppService
    {
        public IRepository<PycGroup, long> PycGroupRepository { get; set; }
        public IRepository<PycChapter, long> PycChapterRepository { get; set; }
        public IRepository<PycUserChapter, long> PycUserChapterRepository { get; set; }
        public IRepository<DocumentType, long> DocumentTypeRepository { get; set; }
        public IRepository<DocumentDefinition, long> DocumentDefinitionRepository { get; set; }
        public IRepository<UserDocumentType, long> UserDocumentTypeRepository { get; set; }
        public IRepository<User, long> UserRepository { get; set; }

        /// <summary>
        /// Makes L() read texts from the Ldi source.
        /// </summary>
        public PycAppService() => LocalizationSourceName = Consts.LocalizationSourceName;

        /// <summary>
        /// Loads every group, then each group's chapters through MapGroup.
        /// </summary>
        public async Task<ListResultDto<PycGroupDto>> GetPycGroups() =>
            new((await PycGroupRepository.GetAllListAsync()).Select(MapGroup).ToList());

        public async Task<ListResultDto<PycGroupDto>> GetPycGroupsForAdmin()
        {
            var groups = await GetPycGroups();
            // Counted once for the current session's tenant and shared by all groups.
            var tenantUsers = UserRepository.Count(u => u.TenantId == AbpSession.TenantId);
            foreach (var group in groups.Items)
            {
                // A chapter never published has a null published definition, so any actual Id
                // differs from it and the chapter counts as pending.
                group.ChaptersPendingToPublish = group.Chapters.Count(c => c.ActualDocumentDefinition.Id != c.PublishedDocumentDefinition?.Id);
                // Counts chapters that still have at least one reading record in PendingToRead,
                // not the number of such records.
                group.ChaptersPendingToValidate = group.Chapters.Count(c => c.UserPublishedChapterRelationship.Any(l => l.DocumentStatus == DocumentStatus.PendingToRead));
                group.TotalTenantUsers = tenantUsers;
                group.UsersWhoConfirmedReading = group.Chapters.SelectMany(c => c.UserPublishedChapterRelationship).Where(l => l.DocumentStatus == DocumentStatus.Read).DistinctBy(l => l.UserId).Count();
            }
            return groups;
        }

        /// <summary>
        /// Sorting is passed to Dynamic LINQ as a string expression, defaulting to ChapterSequence
        /// when empty.
        /// </summary>
        public Task<PagedResultDto<PycChapterDto>> FindPycChapters(FindChaptersInputDto input) => Page(PycChapterRepository.GetAll()
            .Where(c => c.PycGroupId == input.pycGroupId).OrderBy(string.IsNullOrEmpty(input.Sorting) ? "ChapterSequence" : input.Sorting), input, MapChapter);

        public async Task<ListResultDto<PycGroupForReadDto>> GetPycGroupsForRead() =>
            new((await PycGroupRepository.GetAllListAsync()).Select(MapGroupForRead).Where(g => g.Chapters.Any()).ToList());

        public async Task<PycGroupForReadDto> GetPycGroupForRead(EntityDto<long> input) => MapGroupForRead(await PycGroupRepository.GetAsync(input.Id));

        public async Task<PycGroupDto> CreateOrUpdatePycGroup(CreateOrUpdatePycGroupInput input)
        {
            // A new group takes the session's tenant; an existing one keeps its tenant.
            var group = input.Id == 0 ? new() { TenantId = AbpSession.TenantId } : await PycGroupRepository.GetAsync(input.Id);
            group.Name = input.Name;
            group.Description = input.Descripcion;
            return MapGroup(await PycGroupRepository.InsertOrUpdateAsync(group));
        }

        public async Task DeletePycGroup(EntityDto<long> input)
        {
            // Chapters are removed before their group; document types, definitions and reading
            // records are left as they are.
            await PycChapterRepository.DeleteAsync(c => c.PycGroupId == input.Id);
            await PycGroupRepository.DeleteAsync(input.Id);
        }

        public async Task<PycChapterDto> CreateOrUpdatePycChapter(CreateOrUpdatePycChapterInput input)
        {
            // For a new chapter the type and definition ids are unset, so the lookups below fall
            // through to fresh objects.
            var chapter = input.Id == 0 ? new() : await PycChapterRepository.GetAsync(input.Id);
            var type = await DocumentTypeRepository.FirstOrDefaultAsync(chapter.DocumentTypeId) ?? new();
            var definition = await DocumentDefinitionRepository.FirstOrDefaultAsync(chapter.ActualDocumentDefinitionId) ?? new();
            type.Name = input.Name;
            type.Description = input.Descripcion;
            // The type is saved first so its id can be set on both the chapter and the definition
            // before either is saved.
            chapter.DocumentTypeId = definition.DocumentTypeId = await DocumentTypeRepository.InsertOrUpdateAndGetIdAsync(type);
            definition.EffectiveDate = input.EffectiveDate;
            definition.Lang = input.Lang;
            // Editing rewrites the current definition in place; only NewChapterVersion adds a
            // definition.
            chapter.ActualDocumentDefinitionId = await DocumentDefinitionRepository.InsertOrUpdateAndGetIdAsync(definition);
            chapter.PycGroupId = input.PycGroupId;
            chapter.ChapterSequence = input.ChapterSequence;
            if (input.ChapterPermissions != null)
            {
                // Runs after the type is saved, so type.Id is set even for a new chapter.
                await UserDocumentTypeRepository.DeleteAsync(p => p.DocumentTypeId == type.Id);
                foreach (var permission in input.ChapterPermissions)
                    await UserDocumentTypeRepository.InsertAsync(new() { UserId = permission.UserId, DocumentTypeId = type.Id, Permission = permission.Permission });
            }
            return MapChapter(await PycChapterRepository.InsertOrUpdateAsync(chapter));
        }

        public Task DeletePycChapter(EntityDto<long> input) => PycChapterRepository.DeleteAsync(input.Id);

        public async Task PublishChapter(EntityDto<long> input) => Publish(await PycChapterRepository.GetAsync(input.Id));

        /// <summary>
        /// Publishes every chapter of the group; chapters already up to date are skipped inside
        /// Publish.
        /// </summary>
        public async Task PublishGroup(long pycGroupId) => (await PycChapterRepository.GetAllListAsync(c => c.PycGroupId == pycGroupId)).ForEach(Publish);

        public async Task<PycChapterDto> NewChapterVersion(NewChapterVersionInputDto input)
        {
            var source = await DocumentDefinitionRepository.GetAsync(input.DocumentDefinitionId);
            var chapter = await PycChapterRepository.GetAsync(input.PycChapterId);
            // The published definition is not touched, so the chapter shows as pending to publish
            // until it is published again.
            chapter.ActualDocumentDefinitionId = await DocumentDefinitionRepository.InsertAndGetIdAsync(new()
                { DocumentTypeId = source.DocumentTypeId, EffectiveDate = input.NewEffectiveDate, Lang = input.Lang ?? source.Lang });
            return MapChapter(chapter);
        }

        public Task<PagedResultDto<UserDocumentTypeDto>> FindUsers(FindChapterPermissionsInput input) => Page(UserRepository.GetAll()
            .Where(u => UserDocumentTypeRepository.GetAll().Any(p => p.UserId == u.Id && p.Permission == input.PermissionRequired))
            .WhereIf(input.Filter != null, u => u.UserName.Contains(input.Filter)).OrderBy(u => u.UserName), input,
            u => new UserDocumentTypeDto { UserId = u.Id, UserName = u.UserName, Permission = input.PermissionRequired });

        public async Task SaveAssessment(List<AnswerSelectedInputDto> input, long pycUserChapterId)
        {
            var link = await PycUserChapterRepository.GetAsync(pycUserChapterId);
            // Replaces any earlier answers with this set, then marks the record complete and Read.
            link.UserTests = input.Select(a => new UserTest { QuestionId = a.QuestionId, AnswerId = a.AnswerId }).ToList();
            link.CompleteTest = true;
            link.DocumentStatus = DocumentStatus.Read;
        }

        /// <summary>
        /// Example: actual 7, published 5 and two users with Read permission on the type: published
        /// becomes 7, the group's LastPublishedDate is set, and two records for definition 7 are
        /// inserted.
        /// </summary>
        private void Publish(PycChapter chapter)
        {
            // Nothing changes when the actual definition is already published, so repeat calls add
            // no duplicate records.
            if (chapter.PublishedDocumentDefinitionId == chapter.ActualDocumentDefinitionId)
                return;
            chapter.PublishedDocumentDefinitionId = chapter.ActualDocumentDefinitionId;
            PycGroupRepository.Get(chapter.PycGroupId).LastPublishedDate = Abp.Timing.Clock.Now;
            foreach (var reader in UserDocumentTypeRepository.GetAllList(p => p.DocumentTypeId == chapter.DocumentTypeId && p.Permission == UserDocumentTypePermission.Read))
                PycUserChapterRepository.Insert(new() { UserId = reader.UserId, DocumentDefinitionId = chapter.ActualDocumentDefinitionId });
        }

        /// <summary>
        /// Counts the whole query, then fetches one page; map is a delegate, so it runs in memory
        /// on that page and may query repositories itself. The result comes back already completed.
        /// </summary>
        private static Task<PagedResultDto<TDto>> Page<T, TDto>(IQueryable<T> query, IPagedResultRequest input, Func<T, TDto> map) =>
            Task.FromResult(new PagedResultDto<TDto>(query.Count(), query.PageBy(input).Select(map).ToList()));

        private PycGroupDto MapGroup(PycGroup group) => new()
        {
            Id = group.Id, TenantId = group.TenantId, Name = group.Name, Description = group.Description, LastPublishedDate = group.LastPublishedDate,
            Chapters = PycChapterRepository.GetAllList(c => c.PycGroupId == group.Id).OrderBy(c => c.ChapterSequence).Select(MapChapter).ToList()
        };

        private PycGroupForReadDto MapGroupForRead(PycGroup group) => new()
        {
            Id = group.Id, TenantId = group.TenantId, Name = group.Name, Description = group.Description, LastPublishedDate = group.LastPublishedDate,
            Chapters = MapGroup(group).Chapters.SelectMany(c => c.UserPublishedChapterRelationship.Where(l => l.UserId == AbpSession.UserId), (c, l) => new PycChapterForReadDto
            {
                Id = c.Id, PublishedDocumentDefinition = c.PublishedDocumentDefinition, Status = l.DocumentStatus,
                StatusNameTranslated = L(l.DocumentStatus.ToString()), UserPublishedChapterRelationship = [l], ChapterSequence = c.ChapterSequence
            }).ToList()
        };

        private PycChapterDto MapChapter(PycChapter chapter)
        {
            var type = DocumentTypeRepository.Get(chapter.DocumentTypeId);
            // Only records on the published definition count, so records from earlier versions are
            // not shown.
            var links = PycUserChapterRepository.GetAllList(l => l.DocumentDefinitionId == chapter.PublishedDocumentDefinitionId);
            return new()
            {
                Id = chapter.Id, DocumentType = new() { Id = type.Id, Name = type.Name, Description = type.Description },
                ActualDocumentDefinition = MapDefinition(chapter.ActualDocumentDefinitionId), PublishedDocumentDefinition = MapDefinition(chapter.PublishedDocumentDefinitionId),
                UserPublishedChapterRelationship = links.Select(MapLink).ToList(), ChapterSequence = chapter.ChapterSequence,
                UsersWhoConfirmedReading = links.Count(l => l.DocumentStatus == DocumentStatus.Read)
            };
        }

        /// <summary>
        /// A null id matches no row, so an unpublished chapter gets a null
        /// PublishedDocumentDefinition.
        /// </summary>
        private DocumentDefinitionDto MapDefinition(long? id) => DocumentDefinitionRepository.GetAll().Where(d => d.Id == id)
            .Select(d => new DocumentDefinitionDto { Id = d.Id, EffectiveDate = d.EffectiveDate, Lang = d.Lang }).SingleOrDefault();

        /// <summary>
        /// Copies each stored question and answer pair into the view.
        /// </summary>
        private static PycUserChapterDto MapLink(PycUserChapter link) => new()
        {
            Id = link.Id, UserId = link.UserId, DocumentDefinitionId = link.DocumentDefinitionId, DocumentStatus = link.DocumentStatus, CompleteTest = link.CompleteTest,
            UserTests = link.UserTests.Select(t => new UserTestDto { QuestionId = t.QuestionId, AnswerId = t.AnswerId }).ToList()
        };
    }
}
