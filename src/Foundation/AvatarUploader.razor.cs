/*
 * Renders a round avatar with an upload button beside it, and reports every change of the picture
 * back to the parent through AvatarUrlChanged. The avatar shows the stored path resolved against
 * the gateway, or a grey circle with Initial when there is no path. Uploads post the file, plus an
 * optional category, to the configured upload URL; the first non-blank Url in the JSON reply is
 * raised to the parent. Removal asks for confirmation and then raises null. The component never
 * assigns AvatarUrl itself, so the preview only changes once the parent passes the new value back
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Oblalix.Web.Foundation;

public class AvatarUploader : ComponentBase
{
    /// <summary>
    /// Injected after the root element on every render: the hover overlay stays invisible and lets
    /// clicks through until the pointer is over the avatar wrapper.
    /// </summary>
    private const string OverlayCss =
        "<style>\r\n    .avatar-uploader-overlay {\r\n        opacity: 0;\r\n        pointer-events: none;\r\n    }\r\n\r\n    .avatar-uploader-wrap:hover .avatar-uploader-overlay {\r\n        opacity: 1;\r\n        pointer-events: auto;\r\n    }\r\n</style>";

    [Inject]
    private ModalService ModalService { get; set; }

    [Inject]
    private ILogger<AvatarUploader> Logger { get; set; }

    [Inject]
    private IOptions<AppOptions> AppOptions { get; set; }

    /// <summary>
    /// Holds a stored path, not a display URL. The gateway prefix is added only for display, and
    /// the value raised through AvatarUrlChanged is the path exactly as the server returned it.
    /// </summary>
    [Parameter]
    public string AvatarUrl { get; set; }

    [Parameter]
    public EventCallback<string> AvatarUrlChanged { get; set; }

    [Parameter]
    public string CategoryId { get; set; }

    [Parameter]
    public string Initial { get; set; }

    /// <summary>
    /// Diameter in pixels for both the image and the placeholder circle; the placeholder letter is
    /// 40 percent of it, so the default 96 gives 38.4px.
    /// </summary>
    [Parameter]
    public int Size { get; set; } = 96;

    [Parameter]
    public bool ShowDeleteButton { get; set; } = true;

    private string ResolvedUrl => ResolveImageUrl(AvatarUrl);

    /// <summary>
    /// The sequence numbers are fixed literals tied to source positions. The image branch uses 2–18
    /// and the placeholder branch uses 19–22, so the diff can tell them apart when an image appears
    /// or disappears.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var imageUrl = ResolvedUrl;
        var hasImage = !string.IsNullOrEmpty(imageUrl);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display: inline-flex; align-items: center; gap: 12px;");

        if (hasImage)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "avatar-uploader-wrap");
            builder.AddAttribute(4, "style", $"position: relative; width: {Size}px; height: {Size}px; border-radius: 50%; overflow: hidden; flex: none;");

            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "src", imageUrl);
            builder.AddAttribute(7, "alt", "头像");
            builder.AddAttribute(8, "style", "width: 100%; height: 100%; object-fit: cover; display: block; pointer-events: none;");
            builder.CloseElement();

            if (ShowDeleteButton)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "avatar-uploader-overlay");
                builder.AddAttribute(11, "style", "position: absolute; inset: 0; background: rgba(0,0,0,.45); display: flex; align-items: center; justify-content: center; transition: opacity .2s ease; cursor: pointer;");
                builder.AddAttribute(12, "title", "移除头像");
                // Clicking the overlay starts the confirmation in RemoveAvatarAsync; nothing is
                // removed until the user confirms.
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveAvatarAsync));

                builder.OpenComponent<SvgClose>(14);
                builder.AddAttribute(15, "Width", "20");
                builder.AddAttribute(16, "Height", "20");
                builder.AddAttribute(17, "Color", "#ff4d4f");
                builder.AddAttribute(18, "StrokeWidth", "1.5");
                builder.CloseComponent();

                builder.CloseElement();
            }

            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "avatar-uploader-empty");
            builder.AddAttribute(21, "style", $"width: {Size}px; height: {Size}px; border-radius: 50%; background: #ccc; color: #fff; display: flex; align-items: center; justify-content: center; font-size: {Size * 0.4}px; flex: none; user-select: none;");
            builder.AddContent(22, Initial);
            builder.CloseElement();
        }

        builder.OpenComponent<Upload>(23);
        // With no options or no UploadUrl, the Upload component receives an empty Action.
        builder.AddAttribute(24, "Action", AppOptions?.Value?.UploadUrl ?? string.Empty);
        // Multipart field name that the uploaded file is sent under.
        builder.AddAttribute(25, "Name", "files");
        // The built-in file list is hidden because the preview comes from AvatarUrl once the
        // parent updates it.
        builder.AddAttribute(26, "ShowUploadList", false);
        builder.AddAttribute(27, "OnSingleCompleted", EventCallback.Factory.Create<UploadInfo>(this, OnUploadCompleted));
        builder.AddAttribute(28, "Accept", ".jpg,.jpeg,.png,.gif,.bmp,.webp");
        // Rebuilt on each render, so a changed CategoryId applies to the next upload; null sends
        // no extra form data.
        builder.AddAttribute(29, "Data", BuildUploadData());
        builder.AddAttribute(30, "ChildContent", (RenderFragment)(uploadBuilder =>
        {
            uploadBuilder.OpenComponent<Button>(31);
            uploadBuilder.AddAttribute(32, "Type", ButtonType.Default);
            uploadBuilder.AddAttribute(33, "Size", ButtonSize.Small);
            uploadBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.OpenComponent<SvgUpload>(35);
                buttonBuilder.AddAttribute(36, "Width", "14");
                buttonBuilder.AddAttribute(37, "Height", "14");
                buttonBuilder.AddAttribute(38, "Style", "margin-right: 6px; vertical-align: -2px;");
                buttonBuilder.CloseComponent();
                buttonBuilder.AddMarkupContent(39, "\r\n            ");
                buttonBuilder.AddContent(40, hasImage ? "更换头像" : "上传头像");
            }));
            uploadBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        // The style block is emitted as raw markup outside the root div.
        builder.AddMarkupContent(41, "\r\n\r\n");
        builder.AddMarkupContent(42, OverlayCss);
    }

    private string ResolveImageUrl(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return string.Empty;
        }

        // Only the gateway's trailing slashes are trimmed, and the path is appended as given. For
        // example, gateway "G/" and path "/img/a.png" give "G/img/a.png". A blank gateway returns
        // the path unchanged.
        var gatewayUrl = AppOptions.Value.GatewayUrl?.TrimEnd('/');
        if (string.IsNullOrWhiteSpace(gatewayUrl))
        {
            return path;
        }

        return gatewayUrl + path;
    }

    /// <summary>
    /// Any missing link in uploadInfo, File or Response, or a blank response, ends the method
    /// silently with no change raised.
    /// </summary>
    private async Task OnUploadCompleted(UploadInfo uploadInfo)
    {
        if (uploadInfo?.File?.Response == null)
        {
            return;
        }

        var response = uploadInfo.File.Response.ToString();
        if (string.IsNullOrWhiteSpace(response))
        {
            return;
        }

        try
        {
            // The reply must be a JSON array of UploadFileInfo. The web defaults read camelCase
            // properties case-insensitively; a non-array or malformed reply throws and is caught
            // below.
            var results = JsonSerializer.Deserialize<List<UploadFileInfo>>(response, JsonSerializerOptions.Web);
            // Entries without a Url are skipped. If none has one, the parent is not notified.
            var file = results?.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.Url));
            if (file != null)
            {
                await AvatarUrlChanged.InvokeAsync(file.Url);
            }
        }
        catch (Exception ex)
        {
            // A parse failure is only logged, so the avatar keeps its previous value.
            Logger.LogWarning(ex, "解析头像上传响应失败");
        }
    }

    private Dictionary<string, object> BuildUploadData()
    {
        // A blank or whitespace CategoryId counts as absent.
        if (!string.IsNullOrWhiteSpace(CategoryId))
        {
            return new Dictionary<string, object>
            {
                ["categoryId"] = CategoryId
            };
        }

        return null;
    }

    private async Task RemoveAvatarAsync()
    {
        // Resolves to true only when the user presses the OK button, which is styled as a danger
        // button.
        var confirmed = await ModalService.ConfirmAsync(new ConfirmOptions
        {
            Title = "移除头像",
            Content = "确定要移除当前头像吗？",
            OkText = "确定",
            CancelText = "取消",
            OkButtonProps = new ButtonProps
            {
                Danger = true
            }
        });

        if (confirmed)
        {
            // Null tells the parent that the avatar was removed; on the next render ResolvedUrl is
            // then empty and the placeholder shows.
            await AvatarUrlChanged.InvokeAsync(null);
        }
    }
}
