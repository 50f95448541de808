using UnityEngine;

/// <summary>
/// Marks a corner of the area the camera keeps inside (CameraControl and CameraBoss upLeft and
/// downRight). Only its position is read.
/// </summary>
public class CameraVolume : MonoBehaviour
{
}
