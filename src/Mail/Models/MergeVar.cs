/*
 * Per-recipient merge variables: a recipient and its list of Var values.
 */
using System.Collections.Generic;

namespace Mail.Models
{
    public class MergeVar
    {
        public string rcpt { get; set; }
        public List<Var> vars { get; set; }
    }
}
