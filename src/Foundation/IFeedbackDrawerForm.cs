/*
 * Declares an awaited submit for a drawer form that reports a boolean result.
 */
using System.Threading.Tasks;

namespace Oblalix.Web.Foundation;

public interface IFeedbackDrawerForm
{
    Task<bool> SubmitAsync();
}
