/*
 * Moves a bullet along its facing at velocidad units per second, removing it on touching anything
 * not tagged player or after lifeTime seconds.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour
{

    public float velocidad = 5;
    public float lifeTime = 3;
    // Update is called once per frame
    void Update()
    {
        //Move
     
        var pos = transform.position;
        var vel = new Vector3(0, velocidad * Time.deltaTime, 0);

     
        // The rotation turns local up into the facing direction.
        pos += transform.rotation * vel;

   
        transform.position = pos;

        Destroy(this.gameObject, lifeTime);
    }
    void OnTriggerEnter2D(Collider2D col){
        if(col.tag != "player"){
            Destroy(gameObject);
        }

        if (col.tag == "enemy" && gameObject.tag == "player"){
        }

    }
}
