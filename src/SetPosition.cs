/*
 * Sets its RectTransform to 10 by 10 on start, and SetPos places its first seven children on a
 * circle.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour
{
    float width;
    float rad;
    public float num;
    public float ratio;
    // Use this for initialization
    void Start()
    {
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(10, 10);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void SetPos()
    {
        for (int i = 0; i < 7; i++)
        {
            var child = transform.GetChild(i);
            // The angle in degrees is rad*i + 90, divided by 57.29578 to convert to radians, so
            // child 0 sits straight above the centre at distance width/ratio.
            child.GetComponent<Transform>().localPosition = new Vector3(Mathf.Cos((rad * i + 90) / 57.29578f) * width/ratio, Mathf.Sin((rad * i + 90) / 57.29578f) * width / ratio, 0);
        }
    }
}
