/*
 * A creature-material pickup that works like the ore pickup: it is displaced and pushed when it
 * spawns. It is then collected on contact with the Player tag or, in an upgraded game with
 * character 1, by tweening to the player. Collecting it sends GetDropMob with its type, spawns the
 * matching effect and destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using DC;

	public class DropMob : MonoBehaviour {
	
	public typeDropMob myDrop;
	public GameObject findPlayer;
	
	Vector3[] myPath = new Vector3[3];
	

	// Use this for initialization
	void Start()
	{
		Vector3 rotationVector = new Vector3(0, 0, Random.Range(-50, 50));
        Vector2 verticalForceVector = Vector3.up * Random.Range(500, 1000);
        // Shifts the spawn by -20..19 in x and 20..99 in y.
        transform.position = new Vector3(transform.position.x + Random.Range(-20, 20), transform.position.y + Random.Range(20, 100), 0);

        // The force magnitude is the 500..999 value stored in verticalForceVector.y.
        GetComponent<Rigidbody2D>().AddForce(Quaternion.Euler(rotationVector) * transform.forward * verticalForceVector.y);

        if (Main.UpgradedGame & Main.charSelected == 1)
        {
            Invoke("MoveToPlayer", 0.2f);
        }
	
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Player") 
			GetDrop();
		}

   void Effecto()
   {
   
        switch (myDrop)
        {
       case typeDropMob.Blood: Instantiate(GameData.particuleFX[11], transform.position, Quaternion.identity); break;
       case typeDropMob.Ectoplasm: Instantiate(GameData.particuleFX[12], transform.position, Quaternion.identity); break;
       case typeDropMob.Mercury: Instantiate(GameData.particuleFX[13], transform.position, Quaternion.identity); break;
       case typeDropMob.Sulfur: Instantiate(GameData.particuleFX[14], transform.position, Quaternion.identity); break;
       case typeDropMob.Tooth: Instantiate(GameData.particuleFX[15], transform.position, Quaternion.identity); break;
        }

   
AudioController.Play("Take"); 

   }

	void MoveToPlayer()
	    {
		    DOTween.Kill(this);

		    GetComponent<Rigidbody2D>().isKinematic = true;
		    // The body and collider are removed first so that a contact during the 0.5 second
		    // flight cannot collect the pickup again.
		    Destroy(GetComponent<Rigidbody2D>());
		    Destroy(GetComponent<BoxCollider2D>());
		    float startX = transform.position.x;
		    float startY = transform.position.y;

		    transform.DOMove(findPlayer.transform.position, 0.5f, true).OnComplete(GetDrop);
	
		}
   void GetDrop()
   {
    
       // Uses GetDropMob rather than GetDrop, so the player receives a typeDropMob value.
       findPlayer.SendMessage("GetDropMob", myDrop);
       Effecto();
       Destroy(gameObject);
   }
}
