/*
 * Page base class that adds delete, clone, bulk-create, Excel template, import and export, SEO
 * push and predicate-building helpers on top of a paged table component. Most actions call one
 * method on the app service inside TryCatchAsync, reload the table with LoadDataAsync(true), and
 * then show a success message. Export and template download build a TGetListInput from the current
 * Keyword and the sorting and predicate returned by JointQuerysorting, then pass the returned
 * bytes to the browser's saveAsFile function. The selection-based delete reads SelectedRows, which
 * the paged base keeps.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Oblalix.Web.Foundation;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Authorization;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.ExceptionHandling;
using Volo.Abp.Http;
using Volo.Abp.ObjectMapping;

namespace Oblalix.Web.AntUI
{
 

    /// <summary>
    /// The service's create and update type arguments are both TGetOutputDto, and
    /// TCreateUpdateInput must derive from TGetOutputDto, so an input object can be passed wherever
    /// the service expects an output DTO. The list input must support paging, sorting and keyword
    /// lookup so that export requests can be built from the table state.
    /// </summary>
    public abstract class GrudComponentBase<TAppService, TGetOutputDto, TGetListOutputDto, TKey, TGetListInput, TCreateUpdateInput>
    : PagedComponentBase<TAppService, TGetListOutputDto>
        where TAppService : IOneAppService<TGetOutputDto, TGetListOutputDto, TKey, TGetListInput, TGetOutputDto, TGetOutputDto>
        where TGetOutputDto : class, IEntityDto<TKey>, new()
        where TGetListOutputDto : class, IEntityDto<TKey>, new()
        where TGetListInput : class, IPagedAndSortedResultRequest, IKeywordLookupInput, new()
        where TCreateUpdateInput : class, TGetOutputDto, new()
    {
 

        /// <summary>
        /// Starts out in create mode (IsEdit false) with an empty master record.
        /// </summary>
        protected ExpandInputOption<TCreateUpdateInput> Options { get; set; } = new ExpandInputOption<TCreateUpdateInput> { IsEdit = false, MasterData = new TCreateUpdateInput() };


        protected TKey EditingEntityId;


        #region Helpers & Crud

        protected virtual async Task DeleteItemAsync(MouseEventArgs e, TKey id, string deleteName = "")
        {
            // A shift-click deletes at once with no confirmation dialog; otherwise the delete runs
            // only from the dialog's OnOk callback.
            if (e.ShiftKey == true)
            {
                await TryCatchAsync(async () =>
                {
                    await DeleteItemAsync(id);
                });
                return;
            }
            // A null deleteName shows an empty dialog body instead of null.
            await ModalService.ConfirmAsync(new ConfirmOptions()
            {
                TitleTemplate = ModalTitleFragment(L["Tips:DeleteConfirm"]),
                Content = deleteName ?? "",
                OnOk = async c =>
                {
                    await TryCatchAsync(async () =>
                    {
                        await DeleteItemAsync(id);
                    }, true);
                },
                OkType = ButtonType.Primary
            });
        }


        /// <summary>
        /// The call from the mouse-event overload resolves here because the argument lists differ;
        /// the helper itself has no error handling, so its callers wrap it.
        /// </summary>
        private async Task DeleteItemAsync(TKey id) => await AppService.DeleteItemAsync(id);

        protected virtual async Task DeleteSelectedItemsAsync(MouseEventArgs e)
        {
            if (e.ShiftKey == true)
            {
                // No TryCatchAsync here because the parameterless override already wraps its own
                // work.
                await DeleteSelectedItemsAsync();

                return;
            }

            await ModalService.ConfirmAsync(new ConfirmOptions()
            {
                TitleTemplate = ModalTitleFragment("确定删除选定项?"),
                Content = "",
                OnOk = async c =>
                {
                    await DeleteSelectedItemsAsync();
                },
                OkType = ButtonType.Default
            });
        }


        protected override async Task DeleteSelectedItemsAsync()
        {
            await TryCatchAsync(async () =>
            {
                var ids = SelectedRows.Select(x => x.Id);
                // Duplicate keys are removed before the call, so selected ids 3, 3, 5 send [3, 5];
                // ToList also makes the query run only once.
                ids = ids.Distinct().ToList();
                var deletedNumber = await AppService.DeleteManyAsync(ids);


                // The table reloads only when at least one record was removed; a result of zero
                // just shows a message.
                if (deletedNumber > 0)
                {
                    await LoadDataAsync(true);
                    await SuccessMessageAsync(string.Format(L["Tips:DeleteManySucceeded"], deletedNumber));
                }
                else
                    await SuccessMessageAsync("没有删除任何记录");
            });
        }




        protected virtual async Task<TGetOutputDto> CloneItemAsync(TKey id, bool showMessage = true)
        {
            // Starts as a fresh empty instance, and that instance is returned if the service call
            // never assigns a result.
            TGetOutputDto outputDto = new TGetOutputDto();

            await TryCatchAsync(async () =>
            {
                outputDto = await AppService.CloneItemAsync(id);
                await LoadDataAsync(true);
                if (showMessage)
                    await SuccessMessageAsync(L["Tips:CloneSucceeded"]);
            });
            return outputDto;
        }


        /// <summary>
        /// Overload chosen for a List&lt;TGetOutputDto&gt;; qty appears only in the message and is
        /// not checked against dtos.Count.
        /// </summary>
        protected virtual async Task ImitateDataAsync(List<TGetOutputDto> dtos, int qty)
        {
            await TryCatchAsync(async () =>
            {
                await AppService.CreateManyDataAsync(dtos);
                await LoadDataAsync(true);
                await SuccessMessageAsync(string.Format(L["Tips:GenerateData"], qty));
            });
        }
        /// <summary>
        /// A List&lt;TCreateUpdateInput&gt; argument binds here, not to the overload above, because
        /// List&lt;T&gt; is invariant.
        /// </summary>
        protected virtual async Task ImitateDataAsync(List<TCreateUpdateInput> dtos, int qty)
        {
            await TryCatchAsync(async () =>
            {
                await AppService.CreateManyItemAsync(dtos);
                await LoadDataAsync(true);
                await SuccessMessageAsync(string.Format(L["Tips:GenerateData"], qty));
            });
        }




        protected virtual async Task DownloadExcelTemplateAsync(string friendlyName = null)
        {

            // With no friendlyName, nameof yields the literal text "TGetOutputDto", not the
            // concrete type name. The name is built outside TryCatchAsync, so a failure in
            // CreateUniqueIdAsync is not handled there.
            var fileName = string.Format("{0}导入模板{1}.xlsx", friendlyName ?? nameof(TGetOutputDto), await AppHelper.CreateUniqueIdAsync());

            await TryCatchAsync(async () =>
            {
                JointQuerysorting(out string sorting, out string predicate);
                // Passes the current keyword, filter predicate and sort order; isDownloadTempate
                // true asks the service for a template instead of data.
                var bytes = await AppService.DownloadExcelAsync(new TGetListInput()
                {
                    MaxResultCount = 888,
                    SkipCount = 0,
                    Filter = Keyword,
                    Predicate = predicate,
                    Sorting = sorting
                }, fileName: fileName, isDownloadTempate: true);
                // The file bytes travel to JavaScript as a Base64 string and are saved there under
                // the generated name.
                await JSRuntime.InvokeVoidAsync("saveAsFile", fileName, Convert.ToBase64String(bytes));
            });
        }

        /// <summary>
        /// The upload's Response is treated as a file path: it goes to the service, and the file is
        /// deleted afterwards if it exists. Uploading events are ignored.
        /// </summary>
        protected virtual async Task ImportFromExcelAsync(UploadInfo fileinfo)
        {
            if (fileinfo.File.State == UploadState.Success)
            {
                await TryCatchAsync(async () =>
                {
                    var response = fileinfo.File.Response as string;
                    await AppService.ImportExcelAsync(response);
                    await LoadDataAsync(true);
                    await SuccessMessageAsync("导入成功");
                    if (File.Exists(response))
                        File.Delete(response);
                });
            }
            else if (fileinfo.File.State == UploadState.Uploading)
            {
            }
            else if (fileinfo.File.State == UploadState.Fail)
            {
                // Thrown outside TryCatchAsync, so it reaches the caller with the server's
                // response text as the message, logged at Warning level.
                throw new UserFriendlyException(fileinfo.File.Response as string, logLevel: Microsoft.Extensions.Logging.LogLevel.Warning);
            }
        }
        /// <summary>
        /// Turns each row into a dictionary keyed by column name. An empty table gives an empty
        /// list, and null cells stay as DBNull.Value.
        /// </summary>
        public List<Dictionary<string, object>> DataTableToList(DataTable dt)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (DataRow dr in dt.Rows)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (DataColumn dc in dt.Columns)
                {
                    dic[dc.ColumnName] = dr[dc];
                }
                list.Add(dic);
            }
            return list;
        }

        protected virtual async Task ExportToExcelAsync(string friendlyName = null)
        {
            var fileName = string.Format("{0}导出{1}.xlsx", friendlyName ?? nameof(TGetOutputDto), await AppHelper.CreateUniqueIdAsync());

            await TryCatchAsync(async () =>
            {
                JointQuerysorting(out string sorting, out string predicate);
                // Same request shape as the template download, but it asks for real data with a
                // different result count.
                var bytes = await AppService.DownloadExcelAsync(new TGetListInput()
                {
                    MaxResultCount = 100,
                    SkipCount = 0,
                    Filter = Keyword,
                    Predicate = predicate,
                    Sorting = sorting
                }, fileName: fileName, isDownloadTempate: false);
                await JSRuntime.InvokeVoidAsync("saveAsFile", fileName, Convert.ToBase64String(bytes));
            });
        }







        /// <summary>
        /// Loads the output DTO and maps it to the edit input through ObjectMapper. There is no
        /// TryCatchAsync, so errors reach the caller.
        /// </summary>
        protected virtual async Task<TCreateUpdateInput> GetUpdateDto(TKey id)
        {
            var dto = await AppService.GetAsync(id);
            var input = ObjectMapper.Map<TGetOutputDto, TCreateUpdateInput>(dto);
            return input;

        }

        protected virtual async Task<OptionalResult<TCreateUpdateInput>> GetBackendUpdateDto(TKey id)
        {
            // Casting through object compiles whatever the service's declared return type is. At
            // runtime it throws InvalidCastException unless the result really is an
            // OptionalResult<TCreateUpdateInput>, or null.
            return (OptionalResult<TCreateUpdateInput>)(object)await AppService.GetUpdateInputAsync(id);
        }

        #endregion

        #region SEO

        /// <summary>
        /// 提交js到百度sitemap
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        protected virtual async Task<string> PushDataAsync(string payload)
        {
 
            // Stays null if any step fails, so the success message below shows only after a
            // readable reply.
            string responseBody = null;
            await TryCatchAsync(async () =>
            {
                // Takes a named client and sets its base address, then posts the payload as UTF-8
                // JSON to a relative path.
                var client = HttpClientFactory.CreateClient("sqd");
                client.BaseAddress = new Uri("http://data.zz.baidu.com");

                var url = $"/urls?site=portal.example&token=YOUR_PUSH_TOKEN";

                var content = new StringContent(payload, System.Text.Encoding.UTF8, "application/json");

                HttpResponseMessage response =await client.PostAsync(url, content);

                // Throws on any non-success status, which leaves responseBody null.
                response.EnsureSuccessStatusCode();

                // 输出响应结果
                responseBody = await response.Content.ReadAsStringAsync();

                return;
            });

            if (responseBody != null)
            {
                await SuccessMessageAsync(responseBody);
            }
            return responseBody;
        }
        #endregion

        /// <summary>
        /// Backslashes must be doubled before quotes are escaped; otherwise the backslash added
        /// before each quote would be doubled too. For example, a"b\c becomes a\"b\\c.
        /// </summary>
        protected static string EscapePredicateValue(string value)
        {
            // Predicate expressions support only double-quoted string literals.
            // Escape backslash and double quote only; keep the rest unchanged.
            return value
                .Replace("\\", "\\\\")
                .Replace("\"", "\\\"");
        }

        /// <summary>
        /// With keyword ab and fields Name, an empty string and Code, this yields
        /// (Name.Contains("ab") or Code.Contains("ab")). If every field is blank, the result is
        /// "()". A null keyword throws inside Replace.
        /// </summary>
        protected static string BuildContainsOrPredicate(string keyword, params string[] fields)
        {
            var escapedKeyword = EscapePredicateValue(keyword);
            var parts = fields
                .Where(f => !string.IsNullOrWhiteSpace(f))
                .Select(f => $"{f}.Contains(\"{escapedKeyword}\")");
            return "(" + string.Join(" or ", parts) + ")";
        }
    }
}
