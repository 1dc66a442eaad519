using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    string BackMusic = "GameBackground";

    // Use this for initialization
    void Start()
    {
        // The music starts when this object starts, so it begins with the scene.
        AudioController.PlayMusic(BackMusic, null);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
