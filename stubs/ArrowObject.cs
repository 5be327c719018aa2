// Plain stand-in for the arrow asset: the parts that RemoveBody releases, set in the scene.
using UnityEngine;

public class ArrowObject : MonoBehaviour
{
    public Rigidbody myRigidbody;
    public BoxCollider myBoxCol;
    public bool falling;
}
