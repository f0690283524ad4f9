/*
 * When a collider tagged "box" enters this trigger, its Rigidbody constraints are replaced by a
 * Z-position freeze, upTable gets an upAndDestroy component, and the trigger destroys itself.
 */
using UnityEngine;

public class triggerRotateCube : MonoBehaviour
{
    public GameObject upTable;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "box")
        {
            Rigidbody currentCube = other.GetComponent<Rigidbody>();
            currentCube.constraints = RigidbodyConstraints.FreezePositionZ;
            upTable.AddComponent<upAndDestroy>();

            Destroy(gameObject);

        }
    }
}
