using UnityEngine;

public class Constants : MonoBehaviour
{
    /// <summary>
    /// Static, so the flag is shared by every instance and keeps its value across scene loads.
    /// </summary>
    public static bool gamepause;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }

    
        
}
