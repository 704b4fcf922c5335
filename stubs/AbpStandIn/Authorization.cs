// Stand-in for ABP's Authorization package (not served here): a permission name is a policy that
// holds when the signed-in user carries a "permission" claim of that name.
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Options;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Authorization
{
    /// <summary>
    /// Checks a policy for the user that the app's AuthenticationStateProvider signs in.
    /// </summary>
    public class AbpAuthorizationService(IAuthorizationService authorizationService, AuthenticationStateProvider authenticationStateProvider) : IScopedDependency
    {
        public async Task<bool> IsGrantedAsync(string policyName)
        {
            var user = (await authenticationStateProvider.GetAuthenticationStateAsync()).User;
            return (await authorizationService.AuthorizeAsync(user, policyName)).Succeeded;
        }
    }

    /// <summary>
    /// Gives the policies the app declares, else one that requires the permission of that name.
    /// </summary>
    public class AbpAuthorizationPolicyProvider(IOptions<AuthorizationOptions> options) : DefaultAuthorizationPolicyProvider(options)
    {
        public override async Task<AuthorizationPolicy> GetPolicyAsync(string policyName)
        {
            return await base.GetPolicyAsync(policyName)
                ?? new AuthorizationPolicyBuilder().AddRequirements(new PermissionRequirement(policyName)).Build();
        }
    }
}

namespace Volo.Abp.Authorization.Permissions
{
    public class PermissionRequirement(string permissionName) : IAuthorizationRequirement
    {
        public string PermissionName { get; } = permissionName;
    }

    public class PermissionRequirementHandler : AuthorizationHandler<PermissionRequirement>
    {
        public const string ClaimType = "permission";

        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, PermissionRequirement requirement)
        {
            if (context.User.HasClaim(ClaimType, requirement.PermissionName))
            {
                context.Succeed(requirement);
            }
            return Task.CompletedTask;
        }
    }
}
