/*
 * Freezes all movement and rotation of the attached Rigidbody when it starts touching anything
 * outside the Track and Wall layers, and when such a contact ends restores constraints that leave
 * only Y movement and X rotation free.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarContainer : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != LayerMask.NameToLayer("Track") && collision.gameObject.layer != LayerMask.NameToLayer("Wall"))
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer != LayerMask.NameToLayer("Track") && collision.gameObject.layer != LayerMask.NameToLayer("Wall"))
        {
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }
    }
}
