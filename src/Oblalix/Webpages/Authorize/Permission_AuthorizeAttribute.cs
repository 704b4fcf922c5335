/*
 * Attribute that turns permission names into an authorization policy name made of the Permission:
 * prefix and the names serialized as a JSON array. Setting Permissions, including through the
 * constructor, recomputes Policy, so ("A","B") yields Permission:["A","B"].
 */
using Microsoft.AspNetCore.Authorization;
using System.Text.Json;

namespace Oblalix.Webpages.Authorize;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
class Permission_AuthorizeAttribute : AuthorizeAttribute
{
    public const string PolicyPrefix = "Permission:";
    public Permission_AuthorizeAttribute(params string[] permissions)
    {
        Permissions = permissions;
    }
    private string[] _permissions;

    public string[] Permissions
    {
        get
        {
            return (_permissions);
        }
        set
        {
            _permissions = value;
            Policy = $"{Oblalix.Webpages.Authorize.Permission_AuthorizeAttribute.PolicyPrefix}{JsonSerializer.Serialize(value)}";
        }
    }
}
