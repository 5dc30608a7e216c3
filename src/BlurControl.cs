using UnityEngine;

public class BlurControl : MonoBehaviour
{
 
 
 
    private float value;    // the current blur value of the plane
 
 
 
    void Start()
    {
        // Initialized to 0.
        value = 0.0f;

        // Initial set of values.
        transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
    }
 
    void Update()
    {
        // "Up" and "Down" must be defined as buttons in the Input Manager; when both are held,
        // only Up applies.
        if(Input.GetButton("Up"))
        {
            // Simple increment.
            value += Time.deltaTime;

            // Checking to clamp it in the limit.
            if(value > 20.0f)
                value = 20.0f;
 
            // Update to the shader.
            transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);            
        }
        else if(Input.GetButton("Down"))
        {
            // Simple decrement.
            value = (value - Time.deltaTime) % 20.0f;

            // clamping it to the limit.
            if(value < 0.0f)
                value = 0.0f;
 
            // Update to the shader.
            transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);  
        }
    }
 
    void OnGUI()
    {
        // GUI required to interactive with the example.
        GUI.TextArea(new Rect(10, 10, 200, 50), "Press the 'Up' and 'Down' arrows \nto interact with the blur plane\nCurrent value: " + value);
    }
}
