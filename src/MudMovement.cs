using UnityEngine;

public class MudMovement : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		Speed = UserSpeed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Renderer rend = transform.GetComponent<Renderer>();
		// The offset grows with Time.time, so the texture scrolls Speed UV units per second along
		// x.
		rend.material.mainTextureOffset = new Vector2(Time.time * Speed,0);
	}
	
	public float Speed;
	
	public float UserSpeed = 1.0f;
	
}
