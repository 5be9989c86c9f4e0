using UnityEngine;

public class Destroy : MonoBehaviour
{
    private float time;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Removes its own GameObject about 1.8 seconds after its first update.
        if (time >= 1.8f)
        {
            Destroy(gameObject);
        }
    }
}
