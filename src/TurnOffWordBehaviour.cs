using UnityEngine;

/// <summary>
///   <para>
/// This component is added to a target Preview object.
/// It deletes the mesh and subobjects (e.g. Text) to avoid
/// intersecting rendering during Play mode.
///   </para>
/// </summary>
public class TurnOffWordBehaviour : MonoBehaviour
{
    void Awake()
    {
        // Only when Vuforia is enabled are the renderer and the child named "Text" destroyed.
        // Without that child, only the renderer goes.
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer renderer = GetComponent<MeshRenderer>();
            Destroy(renderer);
            
            // Disable all sub-objects (e.g. Text)
            Transform textTransform = transform.FindChild("Text");
            if (textTransform != null)
            {
                Destroy (textTransform.gameObject);
            }
        }
    }
}
