// Stand-in for the bike's vehicle controller, which can't be had here: the two steering flags the
// scripts set. Driving itself is the host's part (the bike's rigidbody velocity).
using UnityEngine;

public class CarControllerV2 : MonoBehaviour
{
    public bool mobileController;
    public bool useAccelerometerForSteer;
}
