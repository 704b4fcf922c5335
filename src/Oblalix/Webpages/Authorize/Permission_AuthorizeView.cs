/*
 * AuthorizeView whose Permissions parameter takes a comma-separated string, split on commas
 * without trimming. The names are serialized with the same prefix and JSON form as
 * Permission_AuthorizeAttribute, so "A,B" gives that attribute's policy for A and B.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using System.Text.Json;

namespace Oblalix.Webpages.Authorize;

public class Permission_AuthorizeView : AuthorizeView

{
    private string[] _permissions;
    [Parameter]
    public string Permissions
    {
        get
        {
            return _permissions.JoinAsString(",");
        }
        set
        {
            _permissions = value.Split(",");
            Policy = $"{Oblalix.Webpages.Authorize.Permission_AuthorizeAttribute.PolicyPrefix}{JsonSerializer.Serialize(_permissions)}";
        }
    }
}
