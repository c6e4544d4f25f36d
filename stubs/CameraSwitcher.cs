// Stand-in for the receiver of SceneController's "DoFade" message: a camera fade is rendering, so it
// only prints.
using UnityEngine;

public class CameraSwitcher : MonoBehaviour
{
    void DoFade() { print("Camera fade"); }
}
