using UnityEngine;

/// <summary>
///   <para>
/// When this component is automatically added to the camera, Unity might complain
/// with an error shown at the console "...stack empty...set to Perspective" - no
/// action is required because the warning comes from inside Unity and
/// might only appear if two components are added at the same time.
///   </para>
/// </summary>
[RequireComponent(typeof(Camera))]
public class WebCamBehaviour : WebCamAbstractBehaviour
{
}
