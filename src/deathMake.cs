using UnityEngine;

public class deathMake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Destroys any colliding object tagged "Player" and raises the static flag read by the level
	/// controller's Update.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
				if (collision.gameObject.tag == "Player") {
						Destroy (collision.gameObject);
						PlayerControlers.dead = true;

				}
		
		}

}
