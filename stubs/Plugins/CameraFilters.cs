// Stand-in for a renderer's screen effects: components that only switch on and off (nothing is drawn).
using UnityEngine;

public class CameraFilterPack_TV_Chromatical : MonoBehaviour
{
}

public class CameraFilterPack_TV_Distorted : MonoBehaviour
{
}
