using UnityEngine;

public class DestructionSounds : MonoBehaviour
{

    public AudioClip fallingSound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays on every collision, through the main camera's AudioSource, which must exist.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(fallingSound);
    }
}
