namespace Mail.Models
{
    /// <summary>
    /// Metadata values of one recipient; only the user id is held.
    /// </summary>
    public class Values
    {
        public string user_id { get; set; }
    }
}
