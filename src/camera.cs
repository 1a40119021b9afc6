/*
 * Smoothly follows the player's x and y each LateUpdate, keeping the camera's starting z distance,
 * and stops moving once the player is dead.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
    public GameObject player;
    public player playerScript;
    public float mooveSpeed = 1f;
    private Vector3 offset;
    public Vector3 velocity = Vector3.zero;

    void Start() {
        playerScript = player.GetComponent<player>();
        offset = (transform.position - player.transform.position);
    }
    void LateUpdate () {  
        if (!playerScript.dead){  
            // mooveSpeed is the smoothing time, not a speed.
            transform.position = Vector3.SmoothDamp(transform.position, player.transform.position
             + new Vector3(0, 0, offset.z), ref velocity, mooveSpeed);  
        }  
    }  
}
