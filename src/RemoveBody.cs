using UnityEngine;

public class RemoveBody : MonoBehaviour {

	private float startTime;
	[Tooltip("Weapon item pickup that should be spawned after NPC dies (used for single capsule collider NPCs which instantiate ragdoll on death).")]
	public GameObject GunPickup; // this is a weapon item that gets released when the body is removed
	[HideInInspector]
	public float bodyStayTime = 15f;

	void Start () {

		EnemiesCount.EnemiesCounter++; // increases enemies count if NPC spawned (e.g. enemy spawning)
		// hides minimap icon of enemy after he dies
		transform.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
		// With a start of 3s and bodyStayTime of 15, removal happens on the first physics step
		// after 18s.
		startTime = Time.time;

	} // Start
    //FixedUpdate makes sure body disappears after setted seconds
	void FixedUpdate () {
        //if body stays in scene longer than bodyStayTime destroy it
		if (startTime+bodyStayTime < Time.time) {

            //releases the weapon pickup item
            if (GunPickup) GunPickup.transform.parent = null;


            // remove arrows that stuck inside NPC (unparenting arrows from dead body)
            ArrowObject[] allArrows = gameObject.GetComponentsInChildren<ArrowObject>(true);
            foreach (ArrowObject eachArrow in allArrows) {
                // Arrows must be unparented before the Destroy below, since it removes all
                // children; the true flag also picks up inactive arrows.
                eachArrow.transform.parent = null; // unparent each arrow
                eachArrow.myRigidbody.isKinematic = false; // let each arrow be moved by physics
                eachArrow.myBoxCol.isTrigger = false;
                eachArrow.gameObject.tag = "Usable"; // lets make sure each arrow can be picked up
                eachArrow.falling = true;
            }

            Destroy (gameObject); // finally destroy body (this happens after setted seconds)


        }
        


	} // FixedUpdate
}
