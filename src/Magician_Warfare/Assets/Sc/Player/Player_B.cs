/*
 * Declares a Unity component that can attach to GameObjects but defines no members.
 */
using UnityEngine;

public class Player_B : MonoBehaviour {
}
