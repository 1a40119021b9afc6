/*
 * Drives an enemy while it lives and the game isn't won. Within distanceToAttack of the player it
 * homes in; otherwise it alternates between walking in a random direction for walkTime seconds and
 * standing still for waitTime seconds. A touch flag, set by colliding with the Player, halts
 * homing until the enemy drifts away.
 */
using UnityEngine;

public class MovimientoEnemigo : MonoBehaviour
{
    public float moveSpeed;
    public float huntSpeed;
    public Vector3 vel = Vector3.zero;
    private Rigidbody2D myRigidBody;
    
    public bool isWalking;
    public float walkTime;
    private float walkCounter;

    public float waitTime;
    private float waitCounter;

    private Vector2 walkDirection;

    public Transform player;
    public float distanceToPlayer;
    public float distanceToAttack;
    public bool touch;
    private float distanceAtTouch;
    
    private HealthDetector hd;
    public GameObject ge;
    public GameEngine g;
    
    void Start()
    {
        ge = GameObject.Find("GameController");
        g = ge.GetComponent<GameEngine>();
        hd = gameObject.GetComponent<HealthDetector>();
        myRigidBody = GetComponent<Rigidbody2D>();
        walkCounter = walkTime;
        waitCounter = waitTime;
        
        chooseDirection();
    }

    // Update is called once per frame
    void Update()
    {
        if(hd.isLive && !g.won) {
            distanceToPlayer = Vector3.Distance(player.position, transform.position);

            if (distanceToPlayer < distanceToAttack) {
                seekAndDestroy();
            
            }else {
                randomMove();
            }

            // touch clears only once the distance has changed since the last collision and is more
            // than 0.6 units.
            if(distanceAtTouch != distanceToPlayer && distanceToPlayer > .6){
                touch = false;
            }

        }


    }

    public void chooseDirection () {
        // The 180 degree turn about y also flips local x, which the Translate in randomMove uses,
        // so it mirrors the horizontal part of the walk.
        transform.Rotate(new Vector3(0, 180f, 0));
        // Each component is an integer from -5 to 5, so (0,0) stands still and (5,5) moves at
        // about 7.07 times moveSpeed.
        walkDirection = new Vector2(Random.Range(-5,6), Random.Range(-5,6));
        isWalking = true;
        walkCounter = walkTime;
    }

    void OnCollisionEnter2D(Collision2D other){
        Debug.Log("si entro");
        distanceAtTouch = distanceToPlayer;
        if(other.gameObject.name == "Player"){
            touch = true;
        }
    }

    public void seekAndDestroy(){
        if(!touch){
            // A 0.01 s smooth time makes huntSpeed the effective speed cap.
            transform.position = Vector3.SmoothDamp(transform.position, player.position, ref vel, .01f, huntSpeed);
        }
        
    }

    public void randomMove(){
        if(isWalking){
            walkCounter -= Time.deltaTime;
            if(walkCounter <0){
                isWalking = false;
                waitCounter = waitTime;
            }

            transform.Translate(walkDirection * moveSpeed * Time.deltaTime);

        }else {
            waitCounter -= Time.deltaTime;
            if(waitCounter < 0){
                chooseDirection();
            }
        }
    }
}
