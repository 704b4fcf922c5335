using Oblalix.Http.ProxyScripting.Generators.CSharp;
using Microsoft.AspNetCore.Components;

namespace Oblalix.Web.Foundation.OneFeedbackComponent;

public partial class OneFeedback : OneFeedbackComponentBase
{
}
