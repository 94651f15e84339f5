/*
 * Depends on the core shared module and registers this assembly's types by convention, so the
 * service here can be resolved from the container.
 */
using Abp.Modules;

namespace Peltafen.Compliance.Pyc.Application.Shared
{
    [DependsOn(typeof(ComplianceCoreSharedModule))]
    public class PycApplicationSharedModule : AbpModule
    {
        public override void Initialize()
        {
            IocManager.RegisterAssemblyByConvention(typeof(PycApplicationSharedModule).Assembly);
        }
    }
}
