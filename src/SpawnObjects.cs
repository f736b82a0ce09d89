/*
 * Spawns ObjectToSpawn at this transform's position and rotation, up to NumObjects copies, one
 * every Interval seconds. The first copy appears on the first frame.
 */
using UnityEngine;

public class SpawnObjects : MonoBehaviour
{
    public GameObject ObjectToSpawn;
    public float Interval;
    public float NumObjects;

    private float SpawnTimer;
    private int SpawnCounter;
    // Use this for initialization
    void Start()
    {
        // Starting at 0 means the first Update drives the timer below 0, so the first spawn is
        // immediate.
        SpawnTimer = 0;
        SpawnCounter = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // NumObjects is a float, so a value of 2.5 allows three spawns (counter values 0, 1 and
        // 2).
        if (SpawnCounter < NumObjects)
        {
            SpawnTimer -= Time.deltaTime;
            if (SpawnTimer < 0)
            {
                Instantiate(ObjectToSpawn, transform.position, transform.rotation);
                // Any time left over below 0 is dropped, so the gaps are at least Interval and
                // snap to frame boundaries.
                SpawnTimer = Interval;
                SpawnCounter += 1;
            }
        }
    }
}
