// Stand-in for 2D Toolkit's camera: a component that sits beside the Camera.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
