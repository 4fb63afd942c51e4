using UnityEngine;

/// <summary>
/// This script contains the custom extensions for the <c>VirtualButtonAbstractBehaviour</c> class. The <c>VirtualButtonAbstractBehaviour</c> class
/// defines most of the virtual button functionality that is visible in the editor Inspector window. It contains the <c>VirtualButton</c> value type.
/// At runtime, the class populates an instance of this value type with the information from the Inspector window and then passes the object on
/// to the underlying <c>ImageTarget</c> core class. This core class defines most of the virtual button runtime behavior.
/// </summary>
public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
{
}
