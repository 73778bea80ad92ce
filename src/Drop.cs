/*
 * A mined-ore pickup that scatters from where it spawns and gives its ore type to the player. It
 * is collected either when it touches an object tagged Player or, in an upgraded game with
 * character 1, by flying to the player after 0.2 seconds. Both paths end in GetDrop, which plays
 * the effect and destroys the pickup.
 */
using UnityEngine;
using DG.Tweening;
using DC;

	public class Drop : MonoBehaviour {

	public typeDrop myDrop;
	public GameObject findPlayer;
	
	Vector3[] myPath = new Vector3[3];

	// Use this for initialization
	void Start()
	{
		Vector3 rotationVector = new Vector3(0, 0, Random.Range(-50, 50));
        Vector2 verticalForceVector = new Vector3(0, Random.Range(-50, 50));
        float verticalForce = Random.Range(500, 1000);
        // Shifts the spawn by -20..19 in x and 30..39 in y, because integer Random.Range excludes
        // its upper bound.
        transform.position = new Vector3(transform.position.x + Random.Range(-20, 20), transform.position.y + Random.Range(30, 40), 0);

        if (Main.UpgradedGame & Main.charSelected == 1)
        {
            Invoke("MoveToPlayer", 0.2f);
        }
	
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Player") 
			GetDrop();
		}

	void MoveToPlayer()
	    {
		    DOTween.Kill(this);

		    // Removing the body and collider stops OnCollisionEnter2D from collecting the pickup a
		    // second time during the flight.
		    GetComponent<Rigidbody2D>().isKinematic = true;
		    Destroy(GetComponent<Rigidbody2D>());
		    Destroy(GetComponent<BoxCollider2D>());
		    float startX = transform.position.x;
		    float startY = transform.position.y;
		
		    myPath[0] = findPlayer.transform.position;
	  		
		    // The target is read once, so the tween ends where the player stood when it began,
		    // then calls GetDrop.
		    transform.DOMove(findPlayer.transform.position, 0.5f, true).OnComplete(GetDrop);
	
		}
   void GetDrop()
   {
    
       findPlayer.SendMessage("GetDrop", myDrop);
       Effecto();
       Destroy(gameObject);
   }

   void Effecto()
   {
   
        switch (myDrop)
        {
       case typeDrop.Iron: Instantiate(GameData.particuleFX[6], transform.position, Quaternion.identity); break;
       case typeDrop.Copper: Instantiate(GameData.particuleFX[7], transform.position, Quaternion.identity); break;
       case typeDrop.Silver: Instantiate(GameData.particuleFX[8], transform.position, Quaternion.identity); break;
       case typeDrop.Gold: Instantiate(GameData.particuleFX[9], transform.position, Quaternion.identity); break;
       case typeDrop.Mithril: Instantiate(GameData.particuleFX[10], transform.position, Quaternion.identity); break;
        }

   
AudioController.Play("Take"); 

   }
}
