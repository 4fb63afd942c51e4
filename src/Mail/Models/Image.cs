/*
 * Inline image as type, name and content strings, shaped like Attachment.
 */
namespace Mail.Models
{
    public class Image
    {
        public string type { get; set; }
        public string name { get; set; }
        public string content { get; set; }
    }
}
