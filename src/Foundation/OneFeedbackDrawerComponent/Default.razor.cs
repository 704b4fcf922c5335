using Oblalix.Http.ProxyScripting.Generators.CSharp;
using Microsoft.AspNetCore.Components;

namespace Oblalix.Web.Foundation.OneFeedbackDrawerComponent;

public partial class OneFeedbackDrawer : OneFeedbackDrawerComponentBase
{
}
