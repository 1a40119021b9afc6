/*
 * Controls the ship: while it is alive and the game isn't won, walk turns it with the horizontal
 * axis and moves it along its facing with the vertical axis. Death shows the game-over Canvas and
 * freezes time, and a win shows the good panel. R returns to the title scene. A repeating timer
 * replays the idle animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class player : MonoBehaviour
{   
    public GameObject ge;
    public GameEngine g;

    public float velocidad = 10.0f;
    public Rigidbody2D rb;
    public float rotSpeed = 280f;
    public bool dead;

    private HealthDetector hd;
    public AnimationClip anim;
    public Animator animator;
    private GameObject canvas;
    private GameObject fin;
    // Start is called before the first frame update
    void Start()
    {
        ge = GameObject.Find("GameController");
        g = ge.GetComponent<GameEngine>();
        
        canvas = GameObject.Find("Canvas");
        fin = GameObject.Find("good");
        // Both panels are found while still active, then hidden until death or a win.
        canvas.SetActive(false);
        fin.SetActive(false);
        
        
        animator = gameObject.GetComponent<Animator>();
        hd = gameObject.GetComponent<HealthDetector>();
        float delay = Random.Range(1f, 3f);
        // Calls PlayAnim by name every 3 seconds, after a random delay of 1 to 3 seconds.
        InvokeRepeating("PlayAnim", delay, 3f);
    }

    void Update(){
        if(g.won){
            fin.SetActive(true);
        }
        if(Input.GetKeyDown(KeyCode.R)){
            SceneManager.LoadScene ("Title");
        }
    }
    void LateUpdate()
    {   
        dead = !hd.isLive;
        if(!dead){
            if(!g.won){
                walk();
            }
        }else{
            canvas.SetActive(true);
            // Freezing time stops all Time.deltaTime movement; the title screen restores it for the
            // next game.
            Time.timeScale = 0;
        }
        
    }

    void PlayAnim(string state = "idle"){
        switch (state){
            case "idle":
                if(hd.isLive){
                    animator.Play("player");
                }
                break;
            case "walk":
                animator.SetFloat("walk", Input.GetAxis("Vertical"));
                break;
        }
    }

    /// <summary>
    /// Restarts the idle clip only when there is no vertical input, so it doesn't cut into walking.
    /// </summary>
    void PlayAnim() {
        if(Input.GetAxis("Vertical") == 0 && hd.isLive){
            animator.Play("player");
        }
    }

    public void walk(){
        var rot = transform.rotation;
        PlayAnim("walk");
        
        float z = rot.eulerAngles.z;
        // Example: full right input, a rotSpeed of 280 and a 0.02 s frame turn the ship 5.6
        // degrees clockwise.
        z -= Input.GetAxis("Horizontal") * rotSpeed * Time.deltaTime;
        rot = Quaternion.Euler(0,0,z);
        transform.rotation = rot;


        //Move
        var pos = transform.position;
        var vel = new Vector3(0, Input.GetAxis("Vertical") * velocidad * Time.deltaTime, 0);

        // Example: a Vertical input of 1, a velocidad of 10 and a 0.02 s frame move the ship 0.2
        // units forward.
        pos += rot * vel;

        transform.position = pos;
    }

    private void inertia(float amount){
        Vector2 dirForce = transform.up * amount;
        rb.AddForce(dirForce);
    }
}
