/*
 * Quits the running application when ExitGame is called; the editor ignores it.
 */
using UnityEngine;

public class CloseGame : MonoBehaviour {

    public void ExitGame()
    {
        Application.Quit();
    }
}
