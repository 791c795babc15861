namespace Welravia.Modules.DataSync
{
    /// <summary>
    /// Immutable; Credits goes out as a number attribute, Status and Currency as strings.
    /// </summary>
    public class OfferwallDetails
    {
        public OfferwallDetails(string status, string currency, int credits)
        {
            Status = status;
            Currency = currency;
            Credits = credits;
        }

        public string Status { get; private set; }
        public string Currency { get; private set; }
        public int Credits { get; private set; }
    }
}
