using UnityEngine;

public class pozicija : MonoBehaviour
{
    private Transform player;
    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("FireHold").transform;

        // Parenting keeps the world position, so this object then follows FireHold from where it
        // already stood.
        transform.parent = player;
    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
