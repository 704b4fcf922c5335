/*
 * Base class for the app's Blazor pages and dialogs, built on ABP's component base. It supplies
 * injected services, modal and drawer builders, toast and notification helpers, and a
 * TryCatchAsync wrapper that turns exceptions into error messages while toggling IsLoading. On
 * initialization it reads configuration values and fills the Has*Permission flags from policy
 * checks. It subscribes to authentication changes so those flags are recomputed whenever the user
 * changes, and DisposeAsync removes that subscription. LoadDataIfNeededAsync builds on
 * TryCatchAsync with a lock flag and a pending-reload flag so data loads never overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using AntDesign;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using OneOf;
using Polly.Timeout;
using Volo.Abp;
using Volo.Abp.AspNetCore.Components;
using Volo.Abp.Authorization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Http.Client;
using Volo.Abp.Validation;
using Volo.Abp.Guids;
using Volo.Abp.Features;
using Volo.Abp.Settings;

namespace Oblalix.Web.Foundation
{
    /// <summary>
    /// Implements IAsyncDisposable so the AuthenticationStateChanged handler attached in
    /// OnInitializedAsync is detached when the component goes away.
    /// </summary>
    public abstract class AppComponentBasic : AbpComponentBase, IAsyncDisposable
    {
        /// <summary>
        /// Set only after SetPermissionsAsync finishes without throwing;
        /// OnAuthenticationStateChanged clears it to force a recomputation.
        /// </summary>
        private bool _permissionsInitialized;
        /// <summary>
        /// Re-entrancy guard: true while SetPermissionsAsync is running, so concurrent callers of
        /// EnsurePermissionsInitializedAsync return at once instead of starting a second check.
        /// </summary>
        private bool _permissionsInitializing;
        /// <summary>
        /// Guarantees a single event subscription even if OnInitializedAsync runs more than once,
        /// and tells DisposeAsync whether there is anything to detach.
        /// </summary>
        private bool _authStateSubscribed;

        /// <summary>
        /// Stays null until SetBreadcrumbItemsAsync creates it; every later call of that method
        /// appends to the same list.
        /// </summary>
        protected List<BreadcrumbModel> BreadcrumbItems;

        /// <summary>
        /// Gets or sets the lock for loading state.
        /// </summary>
        internal bool _loadingLock = false;
        /// <summary>
        /// Records a forced reload request that arrived while _loadingLock was held;
        /// LoadDataIfNeededAsync runs one extra load after the current one ends.
        /// </summary>
        private bool _pendingReload;


        /// <summary>
        /// Shows window maximize button. Default: false.
        /// </summary>
        protected const bool _maximizable = false;

        /// <summary>
        /// Default maximized state.
        /// </summary>
        protected const bool _defaultMaximized = false;

        /// <summary>
        /// Allows dragging the window.
        /// </summary>
        protected const bool _draggable = false;

        /// <summary>
        /// 表格/结果页兼容路由参数 uid，当前并非所有页面都会消费该参数。
        /// </summary>
        [Parameter]
        public Guid? Uid { get; set; }

        /// <summary>
        /// 表格/结果页兼容路由参数 cid，当前并非所有页面都会消费该参数。
        /// </summary>
        [Parameter]
        public Guid? Cid { get; set; }

        /// <summary>
        /// 表格/结果页兼容路由参数 uids，用于参数解析与可扩展路由，不代表每个页面都会真实使用。
        /// </summary>
        [Parameter]
        public string Uids { get; set; }

        /// <summary>
        /// 表格/结果页兼容路由参数 cids，用于参数解析与可扩展路由，不代表每个页面都会真实使用。
        /// </summary>
        [Parameter]
        public string Cids { get; set; }

        #region inject
        /// <summary>
        /// Used by HttpClientFactory below to resolve services on first access instead of injecting
        /// them up front.
        /// </summary>
        [Inject]
        protected IAbpLazyServiceProvider LazyServiceProvider { get; set; } = default!;

        [Inject]
        protected ISettingProvider SettingProvider { get; set; } = default!;

        [Inject]
        protected IFeatureChecker FeatureChecker { get; set; } = default!;

        [Inject]
        protected IGuidGenerator GuidGenerator { get; set; } = default!;

        [Inject]
        protected ModalService ModalService { get; set; } = default!;

        [Inject]
        protected DrawerService DrawerService { get; set; } = default!;

        [Inject]
        protected MessageService MessageService { get; set; } = default!;

        [Inject]
        protected NotificationService NotificationService { get; set; } = default!;

        [Inject]
        protected NavigationManager NavManager { get; set; } = default!;

        [Inject]
        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;
        #endregion

        #region modal&drawer
        /// <summary>
        /// 默认的弹窗选项
        /// </summary>
        /// <returns></returns>
        protected virtual ModalOptions BuildModalOptions()
        {
            // A new instance is built on each call, so callers and overrides can change the
            // returned options without affecting other dialogs.
            var modalOptions = new ModalOptions()
            {
                Footer = ModalFooter.DefaultOkFooter,
                CancelText = L["Action:Cancel"].ToString(),
                //支持最大化
                Maximizable = _maximizable,
                //最大化默认展示
                DefaultMaximized = _defaultMaximized,
                //支持拖动
                Draggable = _draggable,
                //OK时候不显示loading
                ConfirmLoading = false,
                // 设置为 false, 点击mask的时候 不关闭拉森
                MaskClosable = false,
                // 采用绝对宽度，避免跟随父容器/表格宽度变化；保留 48px 的左右安全边距，避免弹窗贴边。
                Style = "width: 1220px; max-width: calc(100vw - 48px);"
            };
            return modalOptions;
        }

        /// <summary>
        /// 弹窗统一处理
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TForm"></typeparam>
        /// <param name="modalOptions"></param>
        /// <param name="input"></param>
        /// <param name="isEdit"></param>
        /// <returns></returns>
        protected ModalRef<ExpandInputOption<T>> BuildDialog<T, TForm>(ModalOptions modalOptions, T input, bool isEdit = false) where T : class where TForm : AbpComponentBase
        {
            // Wraps the caller's data with the edit flag so the hosted form receives both; the
            // same wrapper type is the modal's result type.
            var dialogOption = new ExpandInputOption<T>() { MasterData = input, IsEdit = isEdit };
            // The modal content is OneFeedbackComponent closed over the wrapper type and TForm, so
            // any TForm deriving from AbpComponentBase can be hosted without a dedicated dialog
            // class.
            var modalRef = ModalService.CreateModal<OneFeedbackComponent<ExpandInputOption<T>, TForm>, ExpandInputOption<T>, ExpandInputOption<T>>(modalOptions, dialogOption);

            return modalRef;
        }

        /// <summary>
        /// Builds the default DrawerOptions configuration
        /// </summary>
        protected virtual DrawerOptions BuildDrawerOptions()
        {
            // Width is passed as the string "520", not as a number; mask clicks and the Escape key
            // (Keyboard = false) do not close the drawer, only the close button does.
            var drawerOptions = new DrawerOptions()
            {
                Closable = true,
                MaskClosable = false,
                Mask = true,
                Keyboard = false,
                Placement = DrawerPlacement.Right,
                Width = "520"
            };
            return drawerOptions;
        }

        /// <summary>
        /// Creates and displays a drawer containing a form component
        /// </summary>
        /// <typeparam name="T">The type of data the form handles</typeparam>
        /// <typeparam name="TForm">The form component type (must inherit from AbpComponentBase)</typeparam>
        protected async Task<DrawerRef<ExpandInputOption<T>>> BuildDrawer<T, TForm>(DrawerOptions drawerOptions, T input)
        where T : class
        where TForm : AbpComponentBase
        {
            // Unlike BuildDialog, the drawer always receives IsEdit = false, whatever the input
            // represents.
            var drawerOption = new ExpandInputOption<T>() { MasterData = input, IsEdit = false };

            var drawerRef = await DrawerService.CreateAsync<OneFeedbackDrawerComponent<ExpandInputOption<T>, TForm>, ExpandInputOption<T>, ExpandInputOption<T>>(drawerOptions, drawerOption);
            return drawerRef;
        }

        #endregion

        #region helper
        /// <summary>
        /// 自动面包屑开关
        /// </summary>
        protected bool AutoBreadcrumbEnabled { get; set; }

        /// <summary>
        /// 获取 HTTP 客户端工厂
        /// </summary>
        protected IHttpClientFactory HttpClientFactory => LazyServiceProvider.LazyGetRequiredService<IHttpClientFactory>();

        /// <summary>
        /// 获取配置信息
        /// </summary>
        [Inject]
        protected IConfiguration WebConfiguration { get; set; } = default!;

        /// <summary>
        /// APP助手
        /// </summary>
        [Inject]
        protected IAppHelper AppHelper { get; set; } = default!;

        /// <summary>
        /// 用于操作 HTML DOM
        /// </summary>
        [Inject]
        protected IJSRuntime JSRuntime { get; set; } = default!;

        /// <summary>
        /// Fake数据字典
        /// </summary>
        [Inject]
        protected FakeHelper FakeHelper { get; set; } = default!;

        /// <summary>
        /// 布局状态服务
        /// </summary>
        [Inject]
        protected LayoutStateService LayoutState { get; set; } = default!;

        /// <summary>
        /// False during static or prerendered output, where event handlers are not wired up yet.
        /// </summary>
        protected bool IsInteractive => RendererInfo.IsInteractive;
        /// <summary>
        /// Lets markup disable controls both while a load is running and before the component
        /// becomes interactive.
        /// </summary>
        protected bool IsUiBlocked => IsLoading || !IsInteractive;

        protected override async Task OnParametersSetAsync()
        {
            // During non-interactive rendering, IsLoading is forced to true so the loading state
            // shows until an interactive render takes over; interactive renders leave it unchanged
            // here.
            if (!IsInteractive)
            {
                IsLoading = true;
            }

            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// Returns the first matching value, compares keys ignoring case, and returns null when
        /// there is no '?' or no match. Example: for "/p?a=1&amp;Name=x+y%21" with key "name",
        /// "a=1" is skipped, "Name=x+y%21" matches, '+' becomes a space and unescaping gives "x
        /// y!".
        /// </summary>
        protected static string? GetQueryParameter(string url, string key)
        {
            var queryIndex = url.IndexOf('?');
            if (queryIndex < 0)
            {
                return null;
            }

            // RemoveEmptyEntries drops empty segments such as those produced by "&&" or a trailing
            // '&'.
            foreach (var part in url[(queryIndex + 1)..].Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var pairSeparatorIndex = part.IndexOf('=');
                // A segment with no '=' counts as a key whose value is an empty string, so "?flag"
                // with key "flag" returns "" rather than null.
                var rawKey = pairSeparatorIndex >= 0 ? part[..pairSeparatorIndex] : part;
                var rawValue = pairSeparatorIndex >= 0 ? part[(pairSeparatorIndex + 1)..] : string.Empty;

                if (!string.Equals(rawKey, key, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // '+' is replaced before unescaping, so a literal plus encoded as %2B survives as
                // '+' while a raw '+' becomes a space, as in form encoding.
                return Uri.UnescapeDataString(rawValue.Replace('+', ' '));
            }

            return null;
        }

        /// <summary>
        /// 避免并发重复加载；加载进行中再次强制请求时，在当前加载完成后再补充加载一次。
        /// </summary>
        protected async Task LoadDataIfNeededAsync(Func<Task> loadAction, bool reloadIfPreviousFailed = false, bool showLoading = true)
        {
            // While non-interactive, nothing is loaded and nothing is queued; only the loading
            // flag is set, and a later call made during an interactive render does the load.
            if (!IsInteractive)
            {
                IsLoading = true;
                return;
            }

            // A forced request during a running load only sets the flag. Several such requests
            // collapse into one follow-up: calls B and C arriving during load A produce a single
            // extra load after A.
            if (_loadingLock && reloadIfPreviousFailed)
            {
                _pendingReload = true;
                return;
            }

            // Non-forced calls made during a running load are dropped outright.
            if (_loadingLock)
            {
                return;
            }

            _loadingLock = true;
            // Clearing here means only requests that arrive during this load trigger a follow-up,
            // not ones left over from earlier.
            _pendingReload = false;

            // TryCatchAsync is called with throwException left false, so failures become messages
            // instead of escaping, and the lock release below is always reached.
            await TryCatchAsync(async () => { await loadAction(); }, showloading: showLoading);

            _loadingLock = false;

            // The follow-up runs whether or not the load just finished succeeded. It goes through
            // the same path, so it can itself queue another follow-up.
            if (_pendingReload)
            {
                _pendingReload = false;
                await LoadDataIfNeededAsync(loadAction, true, showLoading);
            }
        }

        /// <summary>
        /// 统一页面标题
        /// </summary>
        protected string? PageTitle { get; set; }

        /// <summary>
        /// 页面副标题
        /// </summary>
        protected string? SubTitle { get; set; }

        /// <summary>
        /// 统一页面描述
        /// </summary>
        protected string? Description { get; set; }

        /// <summary>
        /// 统一内容错误占位图
        /// </summary>
        protected string? FallbackImg { get; set; }

        /// <summary>
        /// CDN获取地址
        /// </summary>
        protected string? CdnUrl { get; set; }

        /// <summary>
        /// 远程CDN获取地址
        /// </summary>
        protected string? RemoteFileUrl { get; set; }

        /// <summary>
        /// 页面加载中的提示
        /// </summary>
        protected string? LoadingMessage { get; set; }
        #endregion

        #region OnInitializedAsync

        protected override async Task OnInitializedAsync()
        {
            // Configuration values are read first so CdnUrl and RemoteFileUrl are set before
            // permissions and before any subclass initialization that runs after
            // base.OnInitializedAsync.
            await SetConfigurationValueAsync();//设置配置文件常用值

            // If this attempt throws, the failure is logged and OnAfterRenderAsync retries after
            // the first render.
            await EnsurePermissionsInitializedAsync();
            if (!_authStateSubscribed)
            {
                AuthenticationStateProvider.AuthenticationStateChanged += OnAuthenticationStateChanged;
                _authStateSubscribed = true;
            }

            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Retries only on the first render; after that, permissions are recomputed only when
            // the authentication state changes.
            if (firstRender && !_permissionsInitialized)
            {
                await EnsurePermissionsInitializedAsync();
                // Re-renders so markup bound to the Has*Permission flags picks up the values
                // computed after the render.
                await InvokeAsync(StateHasChanged);
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        protected virtual async Task EnsurePermissionsInitializedAsync()
        {
            // Returns without waiting when a computation is already running, so that caller sees
            // the flags as they are at that moment.
            if (_permissionsInitialized || _permissionsInitializing)
            {
                return;
            }

            _permissionsInitializing = true;
            try
            {
                // Each policy check inside already turns its own errors into false, so this catch
                // sees failures from elsewhere in SetPermissionsAsync or its overrides.
                await SetPermissionsAsync();
                _permissionsInitialized = true;
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "SetPermissionsAsync 执行失败，将在后续渲染重试。");
            }
            finally
            {
                // Cleared in finally so a failed attempt does not block later retries.
                _permissionsInitializing = false;
            }
        }

        /// <summary>
        /// The provider can raise this event outside the renderer's context; InvokeAsync moves the
        /// work onto it, and the returned task is discarded, so the handler does not wait for the
        /// recomputation.
        /// </summary>
        private void OnAuthenticationStateChanged(Task<AuthenticationState> authStateTask)
        {
            _ = InvokeAsync(async () =>
            {
                // Clearing the flag first lets EnsurePermissionsInitializedAsync run again for the
                // new user instead of returning early.
                _permissionsInitialized = false;
                await EnsurePermissionsInitializedAsync();
                StateHasChanged();
            });
        }

        /// <summary>
        /// 初始化是需要调用
        /// </summary>
        /// <returns></returns>
        protected virtual async Task SetBreadcrumbItemsAsync()
        {
            // Builds the list lazily; calling the method twice adds a second Home entry, because
            // existing items are never cleared.
            if (BreadcrumbItems == null)
            {
                BreadcrumbItems = new List<BreadcrumbModel>()
                {
                };
            }

            BreadcrumbItems.Add(new BreadcrumbModel(L["Menu:Home"], "/", "home"));

            // 仅当当前页面被标记为启用自动面包屑时，追加一个不可点击的最后一级面包屑
            if (AutoBreadcrumbEnabled && !string.IsNullOrWhiteSpace(SubTitle))
            {
                BreadcrumbItems.Add(new BreadcrumbModel(SubTitle, null, null));
            }

            // The method has no asynchronous work; this await only satisfies the async signature
            // so overrides can do real asynchronous work.
            await Task.CompletedTask;
        }

        /// <summary>
        /// 统一的成功消息提示
        /// Ant Design blazor
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        protected async Task SuccessMessageAsync(string content)
        {
            MessageService.Success(content);
        }

        protected async Task WarnMessageAsync(string content)
        {
            await MessageService.WarnAsync(content);
        }

        /// <summary>
        /// 统一的失败消息提示
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        protected async Task ErrorMessageAsync(string content)
        {
            await MessageService.ErrorAsync(content);
        }

        /// <summary>
        /// 统一的消息通知
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="description">描述</param>
        /// <param name="type">消息类型，默认信息</param>
        /// <param name="placement"></param>
        /// <returns></returns>
        protected async Task NotificationAsync(string title, string? description = null, NotificationType type = NotificationType.Info, NotificationPlacement placement = NotificationPlacement.BottomRight)
        {
            await NotificationService.Open(new NotificationConfig()
            {
                Message = title,
                Description = description,
                NotificationType = type,
                Placement = placement,
            });
        }

        /// <summary>
        /// 通过Blazor执行JS文件后将结果保存为文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fileBytes">文件的二进制数据</param>
        /// <returns></returns>
        protected async Task SaveAsFileAsync(string fileName, byte[] fileBytes)
        {
            // The bytes travel as a Base64 string, about four thirds of the original size, to a
            // JavaScript function named saveAsFile that JS interop looks up in the page's global
            // scope.
            await JSRuntime.InvokeVoidAsync("saveAsFile", fileName, Convert.ToBase64String(fileBytes));
        }

        /// <summary>
        /// 异常捕获处理包装
        /// <para>该方法等同于调用 <c>TryCatchAsync&lt;int&gt;(...)</c>，并忽略返回值。</para>
        /// </summary>
        /// <param name="action">需要执行的异步业务方法</param>
        /// <param name="throwException">
        /// 是否在捕获到业务异常后继续向上抛出。
        /// <para>
        /// 常用于 <c>OnOkAsync()</c> 等弹窗提交场景：当业务失败时返回 <c>true</c> 可阻止弹窗自动关闭，并保留当前弹窗内的补录内容。
        /// </para>
        /// </param>
        /// <param name="showloading">是否展示页面或组件范围内的 Loading 提示</param>
        /// <returns>返回执行任务</returns>
        protected async Task TryCatchAsync(Func<Task> action, bool throwException = false, bool showloading = true)
        {
            // Adapts the call to the generic overload by returning a dummy 1 that is then
            // discarded, so both overloads share one set of exception handling.
            await TryCatchAsync(async () =>
            {
                await action();
                return 1;
            }, throwException, showloading);
        }

        /// <summary>
        /// 异常捕获处理包装（带泛型）
        /// </summary>
        /// <typeparam name="T">方法的返回值类型</typeparam>
        /// <param name="action">需要执行的异步业务方法</param>
        /// <param name="throwException">
        /// 是否在捕获到异常后继续向上抛出。
        /// <para>在异常被捕获后，如设置为 true 时，也将继续向上尝试捕获。</para>
        /// </param>
        /// <param name="showloading">是否展示页面或组件范围内的 Loading 提示</param>
        /// <returns>返回处理完成的方法结果或默认值</returns>
        protected async Task<T> TryCatchAsync<T>(Func<Task<T>> action, bool throwException = false, bool showloading = true)
        {
            try
            {
                if (showloading)
                {
                    // Loading is switched on before the action starts, and the message is replaced
                    // on every call, even if a subclass set a different text.
                    IsLoading = true;
                    LoadingMessage = "正在处理...";
                }
                return await action();
            }
            catch (AbpValidationException ex)
            {
                if (throwException)
                {
                    // ExceptionDispatchInfo rethrows with the original stack trace, unlike a plain
                    // throw ex.
                    ExceptionDispatchInfo.Capture(ex).Throw();
                }
                else
                {
                    // All validation messages are joined with "~": errors "Name required" and "Age
                    // invalid" become "Name required~Age invalid".
                    await ErrorMessageAsync(string.Join("~", ex.ValidationErrors.Select(t => t.ErrorMessage).ToArray()));
                }
            }
            catch (UserFriendlyException ex)
            {
                if (throwException)
                {
                    ExceptionDispatchInfo.Capture(ex).Throw();
                }
                else
                {
                    await ErrorMessageAsync(ex.Message);
                }
            }
            catch (BusinessException ex)
            {
                if (throwException)
                {
                    ExceptionDispatchInfo.Capture(ex).Throw();
                }
                else
                {
                    await ErrorMessageAsync(ex.Message);
                }
            }
            catch (TimeoutRejectedException ex)
            {
                if (throwException)
                {
                    ExceptionDispatchInfo.Capture(ex).Throw();
                }
                else
                {
                    // TimeoutRejectedException comes from a Polly timeout policy, so the original
                    // call was cancelled and a fixed message is shown instead of the exception
                    // text.
                    await ErrorMessageAsync("服务长时间没反应,请求取消!");
                }
            }
            catch (AbpAuthorizationException ex)
            {
                if (throwException)
                {
                    ExceptionDispatchInfo.Capture(ex).Throw();
                }
                else
                {
                    await ErrorMessageAsync("功能未授权" + ex.Message);
                }
            }
            catch (AbpRemoteCallException httpEx)
            {
                if (throwException)
                {
                    ExceptionDispatchInfo.Capture(httpEx).Throw();
                }
                else
                {
                    // 处理 401 HTTP 状态码（未经授权）
                    if (httpEx.HttpStatusCode == 401)
                    {
                        await ErrorMessageAsync("没有访问远程服务的权限!");
                        Logger.LogWarning("检测到 401 Unauthorized 错误，正在重定向到登录页面。当前 URL: {CurrentUrl}", NavManager.Uri);
                        var escapedReturnUrl = Uri.EscapeDataString(NavManager.Uri);
                        await NavigateTo($"account/login?returnUrl={escapedReturnUrl}", forceLoad: true);
                    }
                    else if (httpEx.HttpStatusCode == 403)
                    {
                        await ErrorMessageAsync("没有访问接口的权限!");
                    }
                    else if (httpEx.HttpStatusCode == 400)
                    {
                        await ErrorMessageAsync("输入参数无效!");
                    }
                    else if (httpEx.HttpStatusCode == 404)
                    {
                        await ErrorMessageAsync("远程服务无法访问!");
                    }
                    else if (httpEx.HttpStatusCode == 500)
                    {
                        await ErrorMessageAsync("远程服务异常!");
                    }
                    else if (httpEx.HttpStatusCode == 501)
                    {
                        await ErrorMessageAsync("远程服务异常");
                    }
                    else
                    {
                        // Any status not listed above falls back to a generic prefix followed by
                        // the exception's message.
                        await ErrorMessageAsync("远程服务访问~" + httpEx.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                if (throwException)
                {
                    ExceptionDispatchInfo.Capture(ex).Throw();
                }
                else
                {
                    string error = ex.Message;
                    // Only the first inner exception's message is appended, directly after the
                    // outer one with no separator.
                    if (ex.InnerException != null)
                    {
                        error += ex.InnerException.Message;
                    }
                    await ErrorMessageAsync("异常 : " + error);
                }
            }
            finally
            {
                // Runs even when the exception is rethrown, so the loading state is cleared on
                // every path; with showloading false, IsLoading is left as it was.
                if (showloading)
                {
                    IsLoading = false;
                }
            }
            // Reached only after a handled failure; the caller gets default(T), null or 0, which
            // cannot be told apart from a real result equal to that default.
            return default!;
        }

        protected async Task NavigateTo(string uri, bool forceLoad = false)
        {
            // forceLoad true bypasses client-side routing and reloads the page from the server.
            NavManager?.NavigateTo(uri, forceLoad);
        }
        #endregion



        /// <summary>
        /// Dialog和第三方组件通用
        /// </summary>
        /// <returns></returns>
        public virtual async Task OnOkAsync()
        {
            // Placeholder that only shows a fixed message; dialog forms override it with their
            // submit logic.
            await MessageService.SuccessAsync("提交未实现");
        }

        public virtual async ValueTask DisposeAsync()
        {
            // Detaching stops the provider from calling into a disposed component and from keeping
            // it reachable. Resetting the flag makes a second DisposeAsync a no-op.
            if (_authStateSubscribed)
            {
                AuthenticationStateProvider.AuthenticationStateChanged -= OnAuthenticationStateChanged;
                _authStateSubscribed = false;
            }
        }

        /// <summary>
        /// 设置配置文件常用值
        /// </summary>
        protected virtual async Task SetConfigurationValueAsync()
        {
            // A built-in default is used when the key is missing, and EnsureEndsWith adds a
            // trailing '/' when absent, so relative file paths can be appended directly.
            CdnUrl = WebConfiguration.GetValue("Settings:CdnUrl", "https://cdn.cn").EnsureEndsWith('/');
            RemoteFileUrl = WebConfiguration.GetValue("Settings:FileServiceApi", "https://file.cn").EnsureEndsWith('/');
        }

        /// <summary>
        /// Any error during the check counts as "not granted", so flags fail closed.
        /// </summary>
        protected async Task<bool> CheckPolicyAsync(string policyName)
        {
            try
            {
                return await AuthorizationService.IsGrantedAsync(policyName);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "权限检查失败: {PolicyName}", policyName);
                return false;
            }
        }

        /// <summary>
        /// 设置按钮权限值
        /// </summary>
        protected virtual async Task SetPermissionsAsync()
        {
            // With the AllowAnonymousAll switch on, every flag becomes true and no policy is
            // checked; the fixed policy names below are not assigned in this branch.
            if (WebConfiguration.GetValue("AllowAnonymousAll", false))
            {
                Logger.LogWarning("已启用 AllowAnonymousAll，前端权限检查已放行。");
                AllowAllFrontendPermissions();
                return;
            }

            //配置对应的权限码
            ImitateDataPolicyName = $"SuperManagement.DevelopmentManagements.ImitateData";
            DatapushPolicyName = $"SuperManagement.DevelopmentManagements.Datapush";
            MenuBuildPolicyName = $"SuperManagement.DevelopmentManagements.MenuBuild";
            SelfserviceNewPolicyName = $"SuperManagement.SelfserviceManagements.New";
            SelfserviceEditPolicyName = $"SuperManagement.SelfserviceManagements.Edit";

            //设置默认属性
            if (DefaultPolicyName != null)
            {
                HasDefaultPermission = await CheckPolicyAsync(DefaultPolicyName);
            }
            if (CreatePolicyName != null)
            {
                HasCreatePermission = await CheckPolicyAsync(CreatePolicyName);
            }
            if (UpdatePolicyName != null)
            {
                HasUpdatePermission = await CheckPolicyAsync(UpdatePolicyName);
            }
            if (DeletePolicyName != null)
            {
                HasDeletePermission = await CheckPolicyAsync(DeletePolicyName);
            }
            if (ManagePermissionsPolicyName != null)
            {
                HasManagePermissions = await CheckPolicyAsync(ManagePermissionsPolicyName);
            }
            if (ExcelImportPolicyName != null)
            {
                HasExcelImportPermission = await CheckPolicyAsync(ExcelImportPolicyName);
            }
            if (ExcelExportPolicyName != null)
            {
                HasExcelExportPermission = await CheckPolicyAsync(ExcelExportPolicyName);
            }
            if (BatchDeletePolicyName != null)
            {
                HasBatchDeletePermission = await CheckPolicyAsync(BatchDeletePolicyName);
            }
            if (CloneItemPolicyName != null)
            {
                HasCloneItemPermission = await CheckPolicyAsync(CloneItemPolicyName);
            }

            //设置独有权限
            if (ImitateDataPolicyName != null)
            {
                HasImitateDataPermission = await CheckPolicyAsync(ImitateDataPolicyName);
            }
            if (DatapushPolicyName != null)
            {
                HasDatapushPermission = await CheckPolicyAsync(DatapushPolicyName);
            }
            if (MenuBuildPolicyName != null)
            {
                HasMenuBuildPermission = await CheckPolicyAsync(MenuBuildPolicyName);
            }
            if (SelfserviceNewPolicyName != null)
            {
                HasSelfserviceNewPermission = await CheckPolicyAsync(SelfserviceNewPolicyName);
            }
            if (SelfserviceEditPolicyName != null)
            {
                HasSelfserviceEditPermission = await CheckPolicyAsync(SelfserviceEditPolicyName);
            }
        }

        /// <summary>
        /// Subclasses set these before permissions are computed; a null name means the matching
        /// flag is not checked.
        /// </summary>
        protected string? DefaultPolicyName { get; set; }
        protected string? CreatePolicyName { get; set; }
        protected string? UpdatePolicyName { get; set; }
        protected string? DeletePolicyName { get; set; }
        protected string? ManagePermissionsPolicyName { get; set; }
        protected string? ExcelImportPolicyName { get; set; }
        protected string? ExcelExportPolicyName { get; set; }
        protected string? BatchDeletePolicyName { get; set; }
        protected string? CloneItemPolicyName { get; set; }
        protected string? ImitateDataPolicyName { get; set; }
        protected string? DatapushPolicyName { get; set; }
        protected string? MenuBuildPolicyName { get; set; }
        protected string? SelfserviceNewPolicyName { get; set; }
        protected string? SelfserviceEditPolicyName { get; set; }
        /// <summary>
        /// Public so markup and child components can read them; all of them start false until
        /// SetPermissionsAsync or AllowAllFrontendPermissions runs.
        /// </summary>
        public bool HasDefaultPermission { get; set; }
        public bool HasCreatePermission { get; set; }
        public bool HasUpdatePermission { get; set; }
        public bool HasDeletePermission { get; set; }
        public bool HasManagePermissions { get; set; }
        public bool HasExcelImportPermission { get; set; }
        public bool HasExcelExportPermission { get; set; }
        public bool HasBatchDeletePermission { get; set; }
        public bool HasCloneItemPermission { get; set; }
        public bool HasImitateDataPermission { get; set; }
        public bool HasDatapushPermission { get; set; }
        public bool HasMenuBuildPermission { get; set; }
        public bool HasSelfserviceNewPermission { get; set; }
        public bool HasSelfserviceEditPermission { get; set; }

        /// <summary>
        /// Sets every Has* flag declared above; a new flag needs a line here as well as a check in
        /// SetPermissionsAsync.
        /// </summary>
        private void AllowAllFrontendPermissions()
        {
            HasDefaultPermission = true;
            HasCreatePermission = true;
            HasUpdatePermission = true;
            HasDeletePermission = true;
            HasManagePermissions = true;
            HasExcelImportPermission = true;
            HasExcelExportPermission = true;
            HasBatchDeletePermission = true;
            HasCloneItemPermission = true;
            HasImitateDataPermission = true;
            HasDatapushPermission = true;
            HasMenuBuildPermission = true;
            HasSelfserviceNewPermission = true;
            HasSelfserviceEditPermission = true;
        }

        /// <summary>
        /// 模态标题片段
        /// </summary>
        protected RenderFragment<string> ModalTitleFragment = (string modalTitle) => builder =>
        {
            // The title goes in through AddContent, so it is HTML-encoded rather than parsed as
            // markup.
            builder.AddContent(0, modalTitle);
        };

        /// <summary>
        /// 新增弹窗标题片段（hive 蓝标识细条 + 文字）
        /// </summary>
        protected RenderFragment<string> CreateModalTitleFragment = (string modalTitle) => builder =>
        {
            // The sequence numbers are fixed literals, as the render tree diffing expects, so they
            // must not be computed or reordered.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "display: inline-flex; align-items: center; gap: 8px;");
            // The colored bar is static markup added as raw HTML, while the title itself stays
            // encoded text.
            builder.AddMarkupContent(2, "<div style=\"width:4px;height:20px;background:#1677ff;border-radius:2px;flex-shrink:0;\"></div>");
            builder.AddContent(3, modalTitle);
            builder.CloseElement();
        };

        /// <summary>
        /// 编辑弹窗标题片段（铅笔图标 + 底部横线，hive 蓝配色）
        /// </summary>
        protected RenderFragment<string> EditModalTitleFragment = (string modalTitle) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "display: inline-flex; align-items: center; gap: 8px;");
            // An inner column stacks the pencil icon above a short underline, sitting next to the
            // title text.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "style", "display: flex; flex-direction: column; align-items: center; gap: 2px; flex-shrink: 0;");
            builder.AddMarkupContent(4, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 24 24\" fill=\"none\" stroke=\"#1677ff\" stroke-width=\"1.5\" stroke-linecap=\"round\" stroke-linejoin=\"round\"><path d=\"M17 3a2.83 2.83 0 1 1 4 4L7.5 20.5 2 22l1.5-5.5Z\"/><path d=\"M15 5l4 4\"/></svg>");
            builder.AddMarkupContent(5, "<div style=\"width:12px;height:1px;background:#1677ff;\"></div>");
            builder.CloseElement();
            builder.AddContent(6, modalTitle);
            builder.CloseElement();
        };

        /// <summary>
        /// 页面或组件是否处于加载中
        /// </summary>
        protected bool IsLoading { get; set; } = true;
    }
}
