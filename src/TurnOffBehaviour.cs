using UnityEngine;

// This component is added to the target preview game object 
// after a new cylinder target was created.
// It avoids that the target model occludes the target preview
// in the editor
public class TurnOffBehaviour : TurnOffAbstractBehaviour
{
    /// <summary>
    /// Removes the preview mesh at runtime when Vuforia is enabled, so it cannot occlude the live
    /// target.
    /// </summary>
    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer renderer = GetComponent<MeshRenderer>();
            Destroy(renderer);

            MeshFilter filter = GetComponent<MeshFilter>();
            Destroy(filter);
        }
    }
}
