/*
 * Aims the vehicle camera controller at child transforms of the campositions object, cycling
 * through them or picking one by index.
 */
using UnityEngine;
using EVP;

public class CameraViews : MonoBehaviour
{
    VehicleCameraController vcc;
    public Transform[] targets;
    int view_counter;
    GameObject camPos;
    // Start is called before the first frame update
    void Start()
    {
        vcc = GameObject.Find("Main Camera").GetComponent<VehicleCameraController>();
        view_counter = 0;

        camPos = GameObject.Find("campositions");

        // Slot a takes child a, so campositions needs at least as many children as targets has
        // slots.
        for (int a = 0; a < targets.Length;a++)
        {
            targets[a] = camPos.transform.GetChild(a);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void changeCamera()
    {
        // Counter 3 shows targets[3], becomes 4 and wraps to 0.
        if(view_counter < 4)
        {
           vcc.target = targets[view_counter];
           view_counter++;
        }
        if (view_counter == 4)
        {
            view_counter = 0;
        }
    }
    public void customView(int n)
    {
        vcc.target = targets[n];
    }
        
}
