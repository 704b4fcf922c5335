/*
 * Subclass of AntDesign's UploadFileItem that declares only an empty parameterless constructor.
 */
using AntDesign;

namespace Oblalix.Web.Foundation;
public class MyUploadFileItem : UploadFileItem
{

    public MyUploadFileItem()
    {
    }
}
