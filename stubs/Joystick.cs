// Stand-in for the joystick asset, written for this project: it reads the stick position the host sets.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float Horizontal { get { return Host.JoystickInput.x; } }
}
