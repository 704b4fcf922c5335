/*
 * Exposes the read-only confirm and cancel labels for a drawer.
 */
namespace Oblalix.Web.Foundation;

public interface IFeedbackDrawerOption
{
    string OkText { get; }
    string CancelText { get; }
}
