using UnityEngine;


/// <summary>
/// Each instance scrolls at its own UserSpeed, copied into Speed at Start.
/// </summary>
public class waterMovement : MonoBehaviour {

	public float UserSpeed = 1f;
	public float Speed;
	
	void Start () {
		Speed = UserSpeed;
	}

	// Update is called once per frame
	void Update ()
	{
		// The offset grows with time since startup, so the texture scrolls horizontally at Speed
		// per second.
		transform.GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (Time.time * Speed, 0f);
	}
	void OnTriggerEnter(Collider col){

		// Only objects tagged "piece" are destroyed on contact.
		if (col.gameObject.CompareTag ("piece")) {
			Destroy (col.gameObject);
		}
	}
	void OnTriggerExit(Collider col){


	}
}
