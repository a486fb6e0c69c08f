using UnityEngine;

public class dashdemo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Debug.Log("dash" + transform.GetChild(i).name);
                // Every child needs a Rigidbody. Radius 500 always reaches the child, because the
                // explosion is centred on it.
                transform.GetChild(i).GetComponent<Rigidbody>().AddExplosionForce(180f, transform.GetChild(i).position, 500, 200);
            }
        }
    }
}
