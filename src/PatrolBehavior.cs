using UnityEngine;

/// <summary>
/// Walks its object between its waypoints, back to the first after the last, and plays its clip.
/// </summary>
public class PatrolBehavior : MonoBehaviour
{
    public Vector3[] waypoints;
    public float speed = 5;
    public AnimationClip animWalk;

    private int next;

    private void Update()
    {
        animation.Play(animWalk.name, PlayMode.StopAll);
        transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, waypoints[next]) == 0)
        {
            next = (next + 1) % waypoints.Length;
        }
    }
}
