// Stand-in for the sign-in layer's user store, not part of this module.
using Abp.Domain.Entities;

namespace Peltafen.Compliance.Authorization.Users
{
    public class User : Entity<long>, IMayHaveTenant
    {
        public int? TenantId { get; set; }
        public string UserName { get; set; }
    }
}
