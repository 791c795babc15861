using System.Collections.Generic;

namespace Welravia.Modules.Login
{
    /// <summary>
    /// The server's answer to a registration. Errors maps a field to its error, e.g. USERNAME to
    /// TAKEN; it is empty on success.
    /// </summary>
    public class RegistrationResponseDataObject
    {
        public bool HasErrors { get; set; }
        public string DisplayName { get; set; }
        public IDictionary<string, string> Errors { get; set; }
    }
}
