using UnityEngine;

/// <summary>
///   <para>
/// Text tracking is an extension of Vuforia that enables detection and tracking
/// of text. Text could be a single word or a line of text. Text tracking can be
/// used for translations, advertising and consumer packaging for example.
/// Within the Unity editor, the Word Prefab settings are changed to reflect the
/// words you would like Vuforia to detect. After a word has been detected, virtual
/// content can be displayed in the Augmented Reality view.
/// Text tracking is an extension of the SDK and is enabled by default.
///   </para>
/// </summary>
public class WordBehaviour : WordAbstractBehaviour
{
}
