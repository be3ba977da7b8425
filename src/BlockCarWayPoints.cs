/*
 * A node in the car road network that picks the next node for the car on it, given that car's
 * destination. Non-crossing nodes register with GroupManager on Awake. A node with FixedRoute set
 * sends the car there; otherwise it scores its neighbours, and crossing nodes are marked as taken
 * while a car moves through.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockCarWayPoints : MonoBehaviour
{
    public List<BlockCarWayPoints> PossibleRoute = new List<BlockCarWayPoints>();
    [Header("Road Information")]
    public BlockCarWayPoints FixedRoute;
    public bool isCross;
    /// <summary>
    /// Set on a crossing when a car is routed onto it, cleared when that car is routed off it.
    /// </summary>
    public bool isCarPassing;

    [Header("Current Car Information")]
    public Controller_Car Car;


    public void Awake()
    {
        AddThis();
    }

    void AddThis()
    {
        if (!isCross)
        {
            GroupManager.Instance.TempRoad.Add(this);
        }
    }

    public void CheckNextPoints(BlockCarWayPoints CarTarget)
    {
        if (CarTarget != this)
        {
            if (FixedRoute == null)
            {
                BlockCarWayPoints temp_waypoint = null;
                float BestDistance = 1000;
                float temp_new_Distance = 1000;

                // First pass finds the smallest neighbour-to-destination distance, starting from a
                // cap of 1000.
                for (int i = 0; i < PossibleRoute.Count; i++)
                {
                    float new_Distance;

                    new_Distance = Vector2.Distance(PossibleRoute[i].transform.position, CarTarget.transform.position);
                    if (new_Distance <= temp_new_Distance)
                    {
                        temp_new_Distance = new_Distance;
                    }
                }
                for (int i = 0; i < PossibleRoute.Count; i++)
                {
                    float new_Distance, Dist;

                    new_Distance = Vector2.Distance(PossibleRoute[i].transform.position, CarTarget.transform.position);
                    Dist = Vector2.Distance(PossibleRoute[i].transform.position, transform.position);

                    // Neighbours other than the nearest pay a 1.5 times penalty, and the score
                    // adds a tenth of the step length. Example: A is 4 from the destination and 2
                    // away, B is 5 and 1 away; A scores 0.2 + 4 = 4.2, B scores 0.1 + 7.5 = 7.6,
                    // so A wins. Ties go to the later neighbour.
                    if (new_Distance > temp_new_Distance)
                    {
                        new_Distance *= 1.5f;
                    }
                    // On a free node, skip neighbours whose fixed route points back here; on a
                    // taken crossing, skip the car's previous node.
                    if (!isCarPassing && Dist * 0.1f + new_Distance <= BestDistance && PossibleRoute[i].FixedRoute != this)
                    {
                        BestDistance = Dist * 0.1f + new_Distance;
                        temp_waypoint = PossibleRoute[i];
                    }
                    if (isCarPassing && Dist * 0.1f + new_Distance <= BestDistance && Car.PrevPoint != PossibleRoute[i])
                    {
                        BestDistance = Dist * 0.1f + new_Distance;
                        temp_waypoint = PossibleRoute[i];
                    }
                }
                // At a dead end, where no neighbour passes, the car turns back the way it came, or
                // stays here if it came from nowhere.
                if (temp_waypoint == null)
                {
                    temp_waypoint = Car.PrevPoint != null ? Car.PrevPoint : this;
                }
                Car.PrevPoint = Car.Road;

                Car.Road = temp_waypoint;

                if (temp_waypoint.isCross)
                {
                    temp_waypoint.isCarPassing = true;
                }
                if (isCarPassing)
                {
                    isCarPassing = false;
                }
            }
            else
            {
                Car.Road = FixedRoute;
            }
        }
    }
}
