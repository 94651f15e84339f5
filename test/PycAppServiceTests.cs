/*
 * Integration tests of the compliance service against the in-memory module. Each test starts from
 * the same seed: two users in tenant 1, group 1 with chapter A open to both users, the group
 * published, and the session acting as user 1.
 */
using Abp.Domain.Repositories;
using Abp.Runtime.Validation;
using Abp.TestBase;
using Peltafen.Compliance.Authorization.Users;
using Peltafen.Compliance.Pyc.Application.Shared;
using Xunit;

public class PycAppServiceTests : AbpIntegratedTestBase<PycApplicationSharedModule>
{
    private readonly IPycAppService _pyc;

    public PycAppServiceTests()
    {
        _pyc = Resolve<IPycAppService>();
        foreach (var name in new[] { "ana", "bob" })
            Resolve<IRepository<User, long>>().Insert(new() { TenantId = 1, UserName = name });
        _pyc.CreateOrUpdatePycGroup(new() { Name = "G" }).Wait();
        Chapter("A").Wait();
        _pyc.PublishGroup(1).Wait();
        AbpSession.UserId = 1;
    }

    private Task Chapter(string name, int sequence = 1) => _pyc.CreateOrUpdatePycChapter(
        new() { PycGroupId = 1, Name = name, ChapterSequence = sequence, ChapterPermissions = [new() { UserId = 1 }, new() { UserId = 2 }] });

    [Fact]
    public async Task Groups()
    {
        // Descripcion on the input comes back as Description on the result.
        Assert.Equal("d", (await _pyc.CreateOrUpdatePycGroup(new() { Id = 1, Name = "B", Descripcion = "d" })).Description);
        await _pyc.DeletePycGroup(new(1));
        Assert.Empty((await _pyc.GetPycGroups()).Items);
    }

    [Fact]
    public async Task Chapters_sorted_and_paged()
    {
        await Chapter("B", 0);
        // With A at sequence 1 and B at 0, descending order puts A first; one item per page still
        // reports a total of 2.
        var page = await _pyc.FindPycChapters(new() { pycGroupId = 1, Sorting = "ChapterSequence DESC", MaxResultCount = 1 });
        Assert.Equal((2, "A"), (page.TotalCount, page.Items.Single().DocumentType.Name));
    }

    [Fact]
    public async Task Published_chapter_is_read()
    {
        await _pyc.PublishGroup(1);
        Assert.Equal("Pending to read", (await _pyc.GetPycGroupsForRead()).Items.Single().Chapters.Single().StatusNameTranslated);
        // User 3 was never seeded and holds no chapter permission, so nothing is listed.
        AbpSession.UserId = 3;
        Assert.Empty((await _pyc.GetPycGroupsForRead()).Items);
    }

    [Fact]
    public async Task New_version_waits_for_publishing()
    {
        // A new version leaves the published definition at 1; only PublishChapter moves it to the
        // new definition 2.
        Assert.Equal(1, (await _pyc.NewChapterVersion(new() { PycChapterId = 1, DocumentDefinitionId = 1 })).PublishedDocumentDefinition.Id);
        await _pyc.PublishChapter(new(1));
        Assert.Equal(2, (await _pyc.GetPycGroups()).Items[0].Chapters.Single().PublishedDocumentDefinition.Id);
    }

    [Fact]
    public async Task Assessment_then_admin_counters()
    {
        await _pyc.SaveAssessment([new() { QuestionId = 7 }], 1);
        var group = (await _pyc.GetPycGroupsForAdmin()).Items[0];
        // After one assessment: one chapter awaits validation, the tenant has two users, and one
        // of them confirmed reading.
        Assert.Equal((1, 2, 1), (group.ChaptersPendingToValidate, group.TotalTenantUsers, group.UsersWhoConfirmedReading));
    }

    [Fact]
    public async Task Users_by_permission_and_filter() =>
        Assert.Equal("ana", (await _pyc.FindUsers(new() { Filter = "an" })).Items.Single().UserName);

    [Fact]
    public Task Empty_name_is_refused() => Assert.ThrowsAsync<AbpValidationException>(() => Chapter(""));
}
