using UnityEngine;

public class ReferenceToTextChild : MonoBehaviour
{
    public GameObject textObject; //this reference is needed because all small texts in icosahedron are UI text, and in the same time unity seems to move texts in error if it's a parent and not a child
}
