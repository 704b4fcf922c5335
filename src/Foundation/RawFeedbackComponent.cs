/*
 * Handles the OK action of an AntDesign modal or confirm dialog whose options and result share one
 * type. The OK button is shown busy, the OK handler then the base OK step run, any exception
 * becomes an error message that keeps the dialog open, and the button is reset afterwards.
 */
using AntDesign;
using OneOf;
using Volo.Abp.AspNetCore.Components;
using Volo.Abp.Validation;
using Microsoft.AspNetCore.Components;
using Volo.Abp;

namespace Oblalix.Web.Foundation;

/// <summary>
/// Custom Modal Component Example
/// </summary>
/// <typeparam name="TData">Your Modal param(For Example, ExpandInputOption&lt;Test&gt;)</typeparam>
/// <typeparam name="TComponent">Page "@Code" generates a class that already inherits AbpComponentBase</typeparam>
public class YourModalComponent<TData, TComponent>: RawFeedbackComponent<TData>
    where TComponent : AbpComponentBase
{
    
}


public class RawFeedbackComponent<TData>:FeedbackComponent<TData,TData>
{
    [Inject]
    protected MessageService? MessageService { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
    }

    public override async Task OnFeedbackOkAsync(ModalClosingEventArgs args)
    {
        try
        {
            // Marks the confirm button busy while the handler runs; UpdateConfigAsync pushes the
            // changed config to the open dialog.
            if (FeedbackRef is ConfirmRef confirmRef)
            {
                confirmRef.Config.OkButtonProps.Loading = true;
                confirmRef.Config.OkButtonProps.Disabled = true;
                await confirmRef.UpdateConfigAsync();
            }
            else if (FeedbackRef is ModalRef modalRef)
            {
                modalRef.Config.ConfirmLoading = true;
                await modalRef.UpdateConfigAsync();
            }

            // If the handler throws, base.OnFeedbackOkAsync is skipped, so the base OK step is
            // never reached.
            await OkCancelRefWithResult.OnOk(Options);
            await base.OnFeedbackOkAsync(args);
        }
        catch (AbpValidationException e)
        {
            // Joins every validation message with a full-width semicolon, e.g. two errors "A" and
            // "B" give "A；B".
            var message = string.Join("；", e.ValidationErrors.Select(t => t.ErrorMessage).ToArray());
            await DisplayErrorMessageAsync(message);
            args.Cancel = true;
        }
        catch (BusinessException e)
        {
            await DisplayErrorMessageAsync(e.Message);
            args.Cancel = true;
        }
        catch (Exception e)
        {
            var message = e.Message;
            if (e.InnerException is not null)
            {
                // The inner message is appended with no separator, e.g. "Failed" and "Timeout"
                // give "FailedTimeout".
                message += e.InnerException.Message;
            }

            await DisplayErrorMessageAsync(message);
            args.Cancel = true;
        }
        finally
        {
            // Runs after success or error, so the button always leaves its busy state.
            if (FeedbackRef is ConfirmRef confirmRef)
            {
                confirmRef.Config.OkButtonProps.Loading = false;
                confirmRef.Config.OkButtonProps.Disabled = false;
                await confirmRef.UpdateConfigAsync();
            }
            else if (FeedbackRef is ModalRef modalRef)
            {
                modalRef.Config.ConfirmLoading = false;
                await modalRef.UpdateConfigAsync();
            }
        }
    }

    protected async Task DisplayMessageAsync(string info)
    {
        await MessageService?.SuccessAsync(info)!;
    }

    protected async Task DisplayErrorMessageAsync(string error)
    {
        await MessageService?.ErrorAsync(error)!;
    }
}
