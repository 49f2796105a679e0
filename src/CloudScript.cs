using UnityEngine;

public class CloudScript : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The speed is re-rolled every frame between 0.25 and 0.75 units per second.
        transform.Translate (-Vector3.right * Random.Range(.25f, .75f) * Time.deltaTime);
    }
}
