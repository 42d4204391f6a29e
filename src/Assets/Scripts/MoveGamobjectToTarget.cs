using UnityEngine;

// moves its own object to where the target is in timeToMove seconds, then removes its own object; the target stays
public class MoveGamobjectToTarget : MonoBehaviour
{
    public GameObject target;
    public float timeToMove;

    Transform thisTransform;
    Vector3 startingPosition;
    float timePassed;

    void Start()
    {
        thisTransform = GetComponent<Transform>();
        startingPosition = thisTransform.position;
        timePassed = 0;
    }

    void Update()
    {
        timePassed += Time.deltaTime;
        thisTransform.position = Vector3.Lerp(startingPosition, target.GetComponent<Transform>().position, timePassed / timeToMove);

        if (timePassed >= timeToMove)
        {
            Destroy(this.gameObject);
        }
    }
}
