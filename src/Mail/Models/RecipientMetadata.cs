/*
 * Per-recipient metadata: a recipient string and its Values.
 */
namespace Mail.Models
{
    public class RecipientMetadata
    {
        public string rcpt { get; set; }
        public Values values { get; set; }
    }
}
