/*
 * Fires a bullet from the player's position and rotation on each Space press, at most once per
 * fireDelay seconds and only while the player lives.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
    public float fireDelay = .25f;
    float cooldownTimer = 0;

    public GameObject bulletPrefab;
    public SoundFX fx;
    private HealthDetector hd;

    void Start()
    {
        hd = gameObject.GetComponent<HealthDetector>();
    }

    // Update is called once per frame
    void Update()
    {
        if(hd.isLive) {
            cooldownTimer -= Time.deltaTime;
            // GetKeyDown fires once per press; with a fireDelay of 0.25, that allows at most four
            // shots a second.
            if(Input.GetKeyDown(KeyCode.Space) && cooldownTimer <= 0){
                Debug.Log("PEW!!");

                //Deal with gun cooldown
                cooldownTimer = fireDelay;

                //Fire Gun
                Instantiate(bulletPrefab, transform.position, transform.rotation);
                fx.FXShoot();



            }
        }

    }
}
