/*
 * Counts the button sequence Up, Down, Up, Down. Any wrong press resets the count to 0, and the
 * final Down loads the Lift scene.
 */
using FenveFen;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cheat : MonoBehaviour {

    /// <summary>
    /// Number of correct presses so far, from 0 to 3.
    /// </summary>
    private int counter;

	public void BtnUp()
    {
        if(counter == 0)
        {
            counter += 1;
        }
        else if(counter == 2)
        {
            counter += 1;
        }
        else
        {
            counter = 0;
        }
    }

    public void BtnDown()
    {
        if (counter == 1)
        {
            counter += 1;
        }
        else if (counter == 3)
        {
            SceneManager.LoadScene("Lift");
        }
        else
        {
            counter = 0;
        }
    }
}
