/*
 * Data shape for a message attachment: type, name and content strings.
 */
namespace Mail.Models
{
    public class Attachment
    {
        public string type { get; set; }
        public string name { get; set; }
        public string content { get; set; }
    }
}
