/*
 * Extra message headers; only a reply-to address is modelled.
 */
namespace Mail.Models
{
    public class Headers
    {
        public string ReplyTo { get; set; }
    }
}
