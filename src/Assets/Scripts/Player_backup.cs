/*
 * Declares a Unity component class with no members, so attaching it adds no behavior.
 */
using UnityEngine;

public class Player_backup : MonoBehaviour {	

}
