/*
 * An empty component with no fields or methods; attaching it adds nothing.
 */
using UnityEngine;

public class KeyboardInputController : MonoBehaviour
{
}
