// Stand-in for the exceptions of ABP packages not served here (Validation, Http.Client,
// Authorization) that this library catches.
using System.ComponentModel.DataAnnotations;

namespace Volo.Abp.Validation
{
    public class AbpValidationException : AbpException
    {
        public AbpValidationException(string message, IList<ValidationResult> validationErrors)
            : base(message)
        {
            ValidationErrors = validationErrors;
        }

        public IList<ValidationResult> ValidationErrors { get; }
    }
}

namespace Volo.Abp.Http.Client
{
    public class AbpRemoteCallException : AbpException
    {
        public AbpRemoteCallException(string message, int httpStatusCode)
            : base(message)
        {
            HttpStatusCode = httpStatusCode;
        }

        public int HttpStatusCode { get; set; }
    }
}

namespace Volo.Abp.Authorization
{
    public class AbpAuthorizationException : AbpException
    {
        public AbpAuthorizationException(string message = null)
            : base(message)
        {
        }
    }
}
