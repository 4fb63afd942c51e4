/*
 * Message metadata holding only a website string.
 */
namespace Mail.Models
{
    public class Metadata
    {
        public string website { get; set; }
    }
}
