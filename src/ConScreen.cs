using UnityEngine;

public class ConScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int width = Screen.currentResolution.width;
        int height = Screen.currentResolution.height;
        Screen.SetResolution(width, height, true);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so 1242x2208 full screen overrides the resolution set in Start.
        Screen.SetResolution(1242, 2208, true);
    }
}
