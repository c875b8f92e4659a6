using UnityEngine;

public class HoverTo : MonoBehaviour
{

    public float startTime;
    public Vector3 startPos;
    public bool moveX;

    // Start is called before the first frame update
    void Start()
    {
        print("started hovering!");
        startPos = transform.position;
        startTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        startTime = startTime + Time.deltaTime;
        transform.position = startPos + new Vector3(moveX ? Mathf.Cos(startTime) : 0, Mathf.Sin(startTime * 2.4f), Mathf.Sin(startTime * 0.8f) * 1.8f );
    }
}
