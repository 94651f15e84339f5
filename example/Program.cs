/*
 * Starts the module in memory, seeds two users in tenant 1, then as user 1 creates, publishes and
 * reads a group with one chapter, saves answers and prints the chapter status and reading
 * counters.
 */
#:project ../src/Peltafen.Compliance.Pyc.Application.Shared.csproj
#:property PublishAot=false
using Abp;
using Abp.Domain.Repositories;
using Abp.Runtime.Session;
using Peltafen.Compliance.Authorization.Users;
using Peltafen.Compliance.Pyc.Application.Shared;

using var abp = AbpBootstrapper.Create<PycApplicationSharedModule>();
abp.Initialize();
var ioc = abp.IocManager;
foreach (var name in new[] { "ana", "bob" })
    ioc.Resolve<IRepository<User, long>>().Insert(new() { TenantId = 1, UserName = name });
// Later calls run as tenant 1, user 1.
ioc.Resolve<IAbpSession>().Use(1, 1);
var pyc = ioc.Resolve<IPycAppService>();
await pyc.CreateOrUpdatePycGroup(new() { Name = "Ethics" });
await pyc.CreateOrUpdatePycChapter(new() { PycGroupId = 1, Name = "Gifts", ChapterPermissions = [new() { UserId = 1 }] });
// Id 1 is the group created above, the first and only one.
await pyc.PublishGroup(1);
var chapter = (await pyc.GetPycGroupForRead(new(1))).Chapters.Single();
Console.WriteLine(chapter.StatusNameTranslated);
await pyc.SaveAssessment([new() { QuestionId = 1, AnswerId = 2 }], chapter.UserPublishedChapterRelationship.Single().Id);
var group = (await pyc.GetPycGroupsForAdmin()).Items.Single();
Console.WriteLine($"Read by {group.UsersWhoConfirmedReading} of {group.TotalTenantUsers} users");
