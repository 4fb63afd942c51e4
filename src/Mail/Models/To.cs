namespace Mail.Models
{
    /// <summary>
    /// One recipient: address, display name and kind (to, cc or bcc).
    /// </summary>
    public class To
    {
        public string email { get; set; }
        public string name { get; set; }
        public string type { get; set; }
    }
}
