using UnityEngine;
using UnityEngine.SceneManagement;

public class Inicio : MonoBehaviour
{   
    void Start()
    {
        // A new game begins here: undo the freeze of a game over.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Any held key on the title screen loads the "main" scene.
        if (Input.anyKey) {
			SceneManager.LoadScene ("main");
		}
    }
}
