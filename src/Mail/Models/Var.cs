namespace Mail.Models
{
    /// <summary>
    /// Merge variable for one recipient, as a name and content pair.
    /// </summary>
    public class Var
    {
        public string name { get; set; }
        public string content { get; set; }
    }
}
