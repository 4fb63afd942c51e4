/*
 * Plain data shape of an outgoing email message. Its lower-case, underscore-separated property
 * names become the field names when it is serialized by property name, so renaming a property
 * changes the output. It carries the bodies, sender, recipients, headers, tracking and merge
 * options, tags, analytics settings, metadata, attachments and images. Many options are typed
 * object, so they take whatever value is assigned, including null.
 */
using System.Collections.Generic;

namespace Mail.Models
{
    public class Message
    {
        public string html { get; set; }
        public string text { get; set; }
        public string subject { get; set; }
        public string from_email { get; set; }
        public string from_name { get; set; }
        public List<To> to { get; set; }
        public Headers headers { get; set; }
        public bool important { get; set; }
        public object track_opens { get; set; }
        public object track_clicks { get; set; }
        public object auto_text { get; set; }
        public object auto_html { get; set; }
        public object inline_css { get; set; }
        public object url_strip_qs { get; set; }
        public object preserve_recipients { get; set; }
        public object view_content_link { get; set; }
        public string bcc_address { get; set; }
        public object tracking_domain { get; set; }
        public object signing_domain { get; set; }
        public object return_path_domain { get; set; }
        public bool merge { get; set; }
        public List<GlobalMergeVar> global_merge_vars { get; set; }
        public List<MergeVar> merge_vars { get; set; }
        public List<string> tags { get; set; }
        public string subaccount { get; set; }
        public List<string> google_analytics_domains { get; set; }
        public string google_analytics_campaign { get; set; }
        public Metadata metadata { get; set; }
        public List<RecipientMetadata> recipient_metadata { get; set; }
        public List<Attachment> attachments { get; set; }
        public List<Image> images { get; set; }
    }
}
