using UnityEngine;

public class DestroyGameUiEff : MonoBehaviour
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
        // Removes its own GameObject about one second after its first update.
        if (time >= 1f)
        {
            Destroy(gameObject);
        }
    }
}
