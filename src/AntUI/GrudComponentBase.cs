/*
 * Generic base for paged list pages that adds single and bulk delete, clone, Excel template
 * download, Excel import and Excel export, each forwarding to a matching AppService method. Every
 * service call runs inside TryCatchAsync. Bulk delete, clone and import then call
 * LoadDataAsync(true) to refresh the list and show a success message. Both delete entry points
 * skip the confirmation dialog when Shift is held during the click; otherwise they run the work
 * from the dialog's OK handler.
 */
using AntDesign;
using AntDesign.Internal;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Oblalix.Web.Foundation;
using OneOf;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Guids;

namespace Oblalix.Web.AntUI;
public abstract class GrudComponentBase<TAppService, TGetOutputDto, TGetListOutputDto, TKey, TGetListInput> : PagedComponentBase<TAppService, TGetListOutputDto, TKey>
        where TAppService : IOneAppService<TGetOutputDto, TGetListOutputDto, TKey, TGetListInput, TGetOutputDto, TGetOutputDto>
    where TGetOutputDto : class, IEntityDto<TKey>, new()
    where TGetListOutputDto : class, IEntityDto<TKey>, new()
    where TGetListInput : class, IPagedAndSortedResultRequest, IKeywordLookupInput, new()
{
    /// <summary>
    /// Handles a row's delete click; deleteName becomes the dialog body, and a null value is shown
    /// as empty text.
    /// </summary>
    protected virtual async Task DeleteItemAsync(MouseEventArgs e, TKey id, string deleteName = "")
    {
        if (e.ShiftKey)
        {
            await TryCatchAsync(async () =>
            {
                // With one argument this call resolves to the private overload below, which wraps
                // the service call in its own TryCatchAsync.
                await DeleteItemAsync(id);
            }, false, true);
        }
        else
        {
            await ModalService.ConfirmAsync(new ConfirmOptions
            {
                TitleTemplate = ModalTitleFragment!.Invoke(L["Tips:DeleteConfirm"]),
                Content = deleteName ?? "",
                OnOk = async (e) =>
                {
                    await TryCatchAsync(async () =>
                    {
                        await DeleteItemAsync(id);
                    }, true, true);
                },
                OkType = ButtonType.Primary,
            });
        }
    }

    private async Task DeleteItemAsync(TKey id)
    {
        await TryCatchAsync(async () =>
        {
            await AppService.DeleteItemAsync(id);
        });
    }
    protected virtual async Task DeleteSelectedItemsAsync(MouseEventArgs e)
    {
        if (e.ShiftKey)
        {
            await DeleteSelectedItemsAsync();
        }
        else
        {
            await ModalService.ConfirmAsync(new ConfirmOptions
            {
                TitleTemplate = ModalTitleFragment!.Invoke($"确定删除选定项?"),
                Content = "",
                OnOk = async (e) =>
                {
                    await DeleteSelectedItemsAsync();
                },
                OkType = ButtonType.Default,
            });
        }
    }

    /// <summary>
    /// Takes the Id of every selected row, removes duplicates and deletes them in one call, and the
    /// returned count decides what happens next. For example, three ids deleted formats the
    /// localized success template with 3, while 0 leaves the list and the selection untouched.
    /// </summary>
    protected override async Task DeleteSelectedItemsAsync()
    {
        await TryCatchAsync(async () =>
        {
            var selectedItems = SelectedRows.Select(x => x.Id);
            selectedItems = selectedItems.Distinct().ToList();
            var deletedNumber = await AppService.DeleteManyAsync(selectedItems);
            if (deletedNumber > 0)
            {
                await LoadDataAsync(true);
                SelectionStore.Reset();
                await SuccessMessageAsync(string.Format(L["Tips:DeleteManySucceeded"], deletedNumber));
            }
            else
            {
                await SuccessMessageAsync($"没有删除任何记录");
            }
        }, false, true);
    }

    protected virtual async Task<TGetOutputDto> CloneItemAsync(TKey id, bool showMessage = true)
    {
        // Starts as a new empty instance, so if the clone assignment never runs and TryCatchAsync
        // returns normally, the caller gets this empty DTO rather than null.
        TGetOutputDto result = new TGetOutputDto();
        await TryCatchAsync(async () =>
       {
           result = await AppService.CloneItemAsync(id);
           await LoadDataAsync(true);
           if (showMessage)
           {
               await SuccessMessageAsync(L["Tips:CloneSucceeded"]);
           }
       }, false, true);
        return result;
    }

    protected virtual async Task DownloadExcelTemplateAsync(string friendlyName = null)
    {
        // A fixed prefix is used when friendlyName is null, and the unique id is awaited before
        // the guarded block, so that call is not covered by TryCatchAsync.
        var fileName = $"{friendlyName ?? "TGetOutputDto"}导入模板{await AppHelper.CreateUniqueIdAsync()}.xlsx";
        await TryCatchAsync(async () =>
        {
            var streamContent = await AppService.DownloadExcelTemplateAsync();

            await SaveAsFileAsync(fileName, streamContent);
        }, false, true);
    }

    protected virtual async Task ImportFromExcelAsync(UploadInfo fileinfo)
    {
        // Only the Success and Fail upload states are handled; any other state returns without
        // doing anything.
        if (fileinfo.File.State == UploadState.Success)
        {
            await TryCatchAsync(async () =>
            {
                // The upload response is taken as the path of the uploaded file, and that file is
                // deleted only after the import, reload and message have all completed.
                var filePath = (fileinfo.File.Response as string)!;
                await AppService.ImportExcelAsync(filePath);
                await LoadDataAsync(true);
                await SuccessMessageAsync("导入成功");

                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
            }, false, true);
        }
        else if (fileinfo.File.State == UploadState.Fail)
        {
            // Thrown outside TryCatchAsync, so the failed upload's response reaches the caller as
            // a warning-level UserFriendlyException.
            throw new UserFriendlyException(fileinfo.File.Response, null, null, null, LogLevel.Warning);
        }
    }

    protected virtual async Task ExportToExcelAsync(string friendlyName = null)
    {
        var fileName = $"{friendlyName ?? "TGetOutputDto"}导出{await AppHelper.CreateUniqueIdAsync()}.xlsx";

        await TryCatchAsync(async () =>
        {
            JointQuerysorting(out string sorting, out string predicate);
            // Uses the current keyword plus the sorting and predicate from JointQuerysorting,
            // starts at the first record and caps the export at 888 rows.
            var input = new TGetListInput
            {
                MaxResultCount = 888,
                SkipCount = 0,
                Filter = Keyword,
                Predicate = predicate,
                Sorting = sorting
            };
            var streamContent = await AppService.DownloadExcelAsync(input, fileName);
            await SaveAsFileAsync(fileName, streamContent);
        }, false, true);
    }
}
