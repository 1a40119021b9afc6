/*
 * Tracks hit points for the player, enemies and cells, with behaviour chosen by the object's tag.
 * Bullets damage enemies and cells, and enemy collisions damage the player. Each Update turns
 * isLive off once health reaches zero, then runs Beated. While the object is dead, Beated runs
 * every frame: it plays the death animation, disables the collider and, for a Cell, sets the
 * shared won flag.
 */
using UnityEngine;

public class HealthDetector : MonoBehaviour
{
    public GameObject ge;
    public GameEngine g;

    public bool isLive;
    public int initialHealth;
    private int currentlHealth; 
    public SoundFX fx;
    public Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        ge = GameObject.Find("GameController");
        g = ge.GetComponent<GameEngine>();
        fx = FindObjectOfType<SoundFX>();
        isLive = true;
        // Example: with initialHealth 3, three bullet hits bring health to 0, isLive goes false on
        // the next Update, and nothing in this class sets it back.
        currentlHealth = initialHealth;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentlHealth <= 0){
            isLive = false;
        }
        Beated(gameObject.tag);
    }
    public void reciveDammage(int dammage){
        currentlHealth -= dammage;
        // The hit animation plays only for a living Cell; other tags just lose health.
        if(gameObject.tag == "Cell" && isLive) {
            animator = gameObject.GetComponent<Animator>();
            animator.Play("cellRecive");
        }
    }
    void OnTriggerEnter2D(Collider2D col){
        Debug.Log("tag: " + gameObject.tag);
        if(col.tag == "bullet"){
            if(gameObject.tag == "enemy" || gameObject.tag == "Cell"){
                // Dead targets ignore bullets, so they take no extra damage and play no strike
                // sound.
                if(isLive){
                    reciveDammage(1);
                    fx.FXEnemyStrike();
                }
            }
        }
    }
    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.tag == "enemy" && gameObject.tag == "player"){
            reciveDammage(1);
        }
    }

    void Beated(string tag){
        if (!isLive){
            Debug.Log("Se murio: " + !isLive);
            switch (tag)
            {
                case "enemy":
                    animator = gameObject.GetComponent<Animator>();
                    animator.SetBool("dead", !isLive);
                    CircleCollider2D cc2d = gameObject.GetComponent<CircleCollider2D>();
                    cc2d.enabled = false;
                    break;
                case "Cell":
                    animator = gameObject.GetComponent<Animator>();
                    animator.SetBool("dead", !isLive);
                    PolygonCollider2D poly2d = gameObject.GetComponent<PolygonCollider2D>();
                    poly2d.enabled = false;
                    g.won = true;
                    break;
            }
            
        }
    }
}
