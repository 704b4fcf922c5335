/*
 * Declares an empty _Imports class whose only member, Execute, has an empty body; the using
 * directives above apply only to this file.
 */
using AntDesign;
using Oblalix.Http.AbpExtensions;
using Oblalix.Modules.Fragment;
using Oblalix.Web.Foundation;
using Oblalix.Web.Foundation.Components;
using Oblalix.Web.Foundation.Services;
using Oblalix.Web.Foundation.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Oblalix.Web.AntUI;

namespace Oblalix.Web.UI;

public class _Imports
{
    protected void Execute()
    {
    }
}
