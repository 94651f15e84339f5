/*
 * Sets the module up to keep every repository in memory and to read its texts from JSON files
 * embedded in the assembly.
 */
using Abp.Dependency;
using Abp.Domain.Repositories;
using Abp.Localization.Dictionaries;
using Abp.Localization.Dictionaries.Json;
using Abp.MemoryDb;
using Abp.MemoryDb.Repositories;
using Abp.Modules;
using Peltafen.Compliance.Pyc.Application.Shared;

namespace Peltafen.Compliance
{
    [DependsOn(typeof(AbpMemoryDbModule))]
    public class ComplianceCoreSharedModule : AbpModule
    {
        public override void PreInitialize()
        {
            // The open generic mapping lets any IRepository<TEntity, TKey> resolve to a new
            // MemoryRepository each time it is requested.
            IocManager.Register(typeof(IRepository<,>), typeof(MemoryRepository<,>), DependencyLifeStyle.Transient);
            Configuration.Localization.Sources.Add(new DictionaryBasedLocalizationSource(Consts.LocalizationSourceName,
                new JsonEmbeddedFileLocalizationDictionaryProvider(GetType().Assembly, "Peltafen.Compliance.Pyc.Application.Shared.Core")));
        }
    }
}
