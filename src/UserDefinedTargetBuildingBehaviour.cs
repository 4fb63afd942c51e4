/*
 * A concrete component over the abstract base, adding no members.
 */
using UnityEngine;

public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
{
}
