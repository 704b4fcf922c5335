/*
 * Builds the authorization policy for a name that starts with the permission prefix by combining
 * the base provider's policy for each permission name in the JSON array that follows the prefix.
 * Any other policy name goes unchanged to the base provider.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Options;
using System.Text.Json;
using Volo.Abp.Authorization;
using Volo.Abp.DependencyInjection;

namespace Oblalix.Webpages.Authorize;

/// <summary>
/// 解析 "Permission:" + JSON 权限名列表形式的策略：当前用户须拥有列表中的每个权限，
/// 每个权限名按其自身作为策略名的方式检查；其它策略名交给默认的策略提供者。
/// </summary>
[Dependency(ReplaceServices = true)]
[ExposeServices(typeof(IAuthorizationPolicyProvider))]
public class Permission_AuthorizePolicyProvider(IOptions<AuthorizationOptions> options) : AbpAuthorizationPolicyProvider(options), ITransientDependency
{
    public override async Task<AuthorizationPolicy> GetPolicyAsync(string policyName)
    {
        if (!policyName.StartsWith(Permission_AuthorizeAttribute.PolicyPrefix))
        {
            return await base.GetPolicyAsync(policyName);
        }

        var policies = new List<AuthorizationPolicy>();
        // The text after the prefix must be a JSON string array. For example,
        // ["Books.Edit","Books.Delete"] makes two base lookups, one for each name.
        foreach (var permission in JsonSerializer.Deserialize<string[]>(policyName[Permission_AuthorizeAttribute.PolicyPrefix.Length..]))
        {
            policies.Add(await base.GetPolicyAsync(permission));
        }
        // Combine merges the requirements of all the policies into one policy, so the user must
        // meet every one of them.
        return AuthorizationPolicy.Combine(policies);
    }
}
