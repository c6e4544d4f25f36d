// Stand-in for the NGUI widgets, which can't be had here: only the members the scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UISprite : MonoBehaviour { }
