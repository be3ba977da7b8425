/*
 * A pedestrian path node that registers itself with GroupManager and chooses the next node for its
 * person by scoring neighbours against the destination.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockPersonWayPoints : MonoBehaviour
{
    [Header("Road Information")]
    public List<BlockPersonWayPoints> PossibleRoute = new List<BlockPersonWayPoints>();

    [Header("Current Car Information")]
    public Controller_Person Person;


    public void Awake()
    {
        AddThis();
    }

    void AddThis()
    {
        GroupManager.Instance.TempPersonRoad.Add(this);
    }

    public void CheckNextPoints(BlockPersonWayPoints PersonTarget)
    {
        if (PersonTarget != this)
        {
            BlockPersonWayPoints temp_waypoint = null;
            float BestDistance = 1000;
            float temp_new_Distance = 1000;

            for (int i = 0; i < PossibleRoute.Count; i++)
            {
                float new_Distance;

                new_Distance = Vector2.Distance(PossibleRoute[i].transform.position, PersonTarget.transform.position);
                if (new_Distance <= temp_new_Distance)
                {
                    temp_new_Distance = new_Distance;
                }
            }
            for (int i = 0; i < PossibleRoute.Count; i++)
            {
                float new_Distance, Dist;

                new_Distance = Vector2.Distance(PossibleRoute[i].transform.position, PersonTarget.transform.position);
                Dist = Vector2.Distance(PossibleRoute[i].transform.position, transform.position);

                if (new_Distance > temp_new_Distance)
                {
                    new_Distance *= 1.5f;
                }
                // Score is the full step length plus destination distance, with the 1.5 times
                // penalty for all but the nearest neighbours; the previous node is always skipped.
                // If every neighbour is skipped or scores above 1000, Road becomes null.
                if (new_Distance + Dist <= BestDistance && Person.PrevPoint != PossibleRoute[i])
                {
                    BestDistance = new_Distance + Dist;
                    temp_waypoint = PossibleRoute[i];
                }
            }
            // The current node moves into PrevPoint before the new one is set, which the skip
            // above relies on.
            Person.PrevPoint = Person.Road;

            Person.Road = temp_waypoint;
        }
    }
}
