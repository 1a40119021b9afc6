using UnityEngine;
using UnityEngine.SceneManagement;

public class Inicio : MonoBehaviour
{   
    void Start()
    {
        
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
