/*
 * Scrolls the star backdrop b1 left by starsSpeed each physics step, but only while the player is
 * right of x = 0.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public GameObject b1;
    public GameObject player;
    private player pc;
    public float starsSpeed;
    

    void Start()
    {
        pc = player.GetComponent<player>();
    }

    void FixedUpdate()
    {
        MoveStars();
    }

    void MoveStars(){
        if(pc.transform.position.x > 0f){
            b1.transform.position -= new Vector3(starsSpeed, 0, 0);
        }
    }
}
