/*
 * Name and content pair for a message's global merge variables.
 */
namespace Mail.Models
{
    public class GlobalMergeVar
    {
        public string name { get; set; }
        public string content { get; set; }
    }
}
