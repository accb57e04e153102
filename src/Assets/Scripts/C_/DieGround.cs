/*
 * Declares an empty MonoBehaviour; its code adds no behavior to objects.
 */
using UnityEngine;

public class DieGround : MonoBehaviour {
}
