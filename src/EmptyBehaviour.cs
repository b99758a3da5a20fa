/*
 * A MonoBehaviour with no fields or messages; attaching it adds no behavior.
 */
using UnityEngine;

public class EmptyBehaviour : MonoBehaviour
{
}
