namespace Oblalix.Web.Foundation;

/// <summary>
/// 应用配置（配置节 "App"）：网关地址与头像上传地址
/// </summary>
public class AppOptions
{
    public string GatewayUrl { get; set; }

    public string UploadUrl { get; set; }
}

/// <summary>
/// 上传服务返回的文件信息
/// </summary>
public class UploadFileInfo
{
    public string Url { get; set; }
}
