using UnityEngine;

public class TestProfier : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Writes 200 log lines every frame.
        PrintNum();
        PrintNum2();
	}
    void PrintNum()
    {
        for (int i = 0; i < 100; i ++)
        {
            Debug.Log("155320156146153603.2");
        }
    }
    void PrintNum2()
    {
        for (int i = 0; i < 100; i++)
        {
            Debug.Log("155320156146153603.2");
        }
    }
}
