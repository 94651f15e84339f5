using Abp.Application.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using Peltafen.Compliance.Pyc.Application.Shared.Dto;
using Abp.Application.Services.Dto;
using Abp.Dependency;
using Peltafen.Compliance.Documents.Dto;
using Peltafen.Compliance.Documents;

namespace Peltafen.Compliance.Pyc.Application.Shared
{
    internal class Consts
    {
        /// <summary>
        /// Localization source name used to look up translated texts such as status labels.
        /// </summary>
        public const string LocalizationSourceName = "Ldi";

    }

    /// <summary>
    /// ITransientDependency gives a new instance on each resolve; as an IApplicationService, ABP
    /// can expose its methods as remote endpoints.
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
        /// <summary>
        /// Takes a plain id, unlike PublishChapter, which takes an EntityDto.
        /// </summary>
        Task PublishGroup(long pycGroupId);

        Task<PycChapterDto> NewChapterVersion(NewChapterVersionInputDto input);

        Task<PagedResultDto<UserDocumentTypeDto>> FindUsers(FindChapterPermissionsInput input);
        /// <summary>
        /// Answers go with the user-chapter link id, not the chapter id, so they are tied to a
        /// single user's reading record.
        /// </summary>
        Task SaveAssessment(List<AnswerSelectedInputDto> input, long pycUserChapterId);
    }
}
