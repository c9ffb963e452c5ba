/*
 * Empty singleton type that declares no members of its own.
 */
using UnityEngine.InputSystem.Utilities;

public class InputBase : Singleton<InputBase>
{
}
