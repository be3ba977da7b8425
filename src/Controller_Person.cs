/*
 * Walks a pooled person along person waypoints, either from a start point to a car pick-up point
 * or from a drop-off point to the destination. PersonMove picks the first waypoint from
 * isDeparture or isArrival and starts a coroutine that, each frame, steps toward Road and at each
 * waypoint registers with it through Road.Person and CheckNextPoints. At the last waypoint
 * IamArrived runs. On a departure it pops an "SCar", copies the route to it and starts it at
 * Car_DepartureStart; in both cases the person is then pooled with its route cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Controller_Person : MonoBehaviour
{
    [Header("Person Information")]
    public string ObjectName;
    public float PersonSpeed;

    /// <summary>
    /// isDeparture selects the walk to the car and isArrival the walk from it. Both are cleared
    /// when the person is pooled.
    /// </summary>
    public bool isDeparture;
    public bool isArrival;

    public string CarName;

    [Header("MoveInformation")]
    public CompanyInformation Finaldenstination;
    public BlockPersonWayPoints Person_DepartureStart;
    public BlockPersonWayPoints Person_DepartureEnd;
    public BlockCarWayPoints Car_DepartureStart;
    public BlockCarWayPoints Car_DepartureEnd;
    public BlockPersonWayPoints Person_ArrivalStart;
    public BlockPersonWayPoints Person_ArrivalEnd;

    [Header("Person Color")]
    public GameObject HairObject;
    public GameObject HeadObject;
    public GameObject TopObject;
    public GameObject BottomObject;

    public Color32 PHair_0;
    public Color32 PHair_1;
    public Color32 PHair_2;
    public Color32 PHair_3;
    public Color32 PHair_4;

    public Color32 PHead_0;
    public Color32 PHead_1;
    public Color32 PHead_2;
    public Color32 PHead_3;
    public Color32 PHead_4;

    public Color32 PTop_0;
    public Color32 PTop_1;
    public Color32 PTop_2;
    public Color32 PTop_3;
    public Color32 PTop_4;

    public Color32 PBottom_0;
    public Color32 PBottom_1;
    public Color32 PBottom_2;
    public Color32 PBottom_3;
    public Color32 PBottom_4;

    [Header("Current Road Information")]
    public BlockPersonWayPoints Road;
    public BlockPersonWayPoints PrevPoint;

    /// <summary>
    /// If both flags were set, isArrival wins because it is checked last.
    /// </summary>
    public void PersonMove()
    {
        if (isDeparture == true)
        {
            Road = Person_DepartureStart;
        }

        if (isArrival == true)
        {
            Road = Person_ArrivalStart;
        }

        StartCoroutine("PersonMoveCoroutine");
    }
    IEnumerator PersonMoveCoroutine()
    {
        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dir = Road.transform.position - transform.position;
            Vector3 direction = dir.normalized;

            float distance = dir.magnitude;

            // Same stepping rule as the car: a full step of PersonSpeed times Time.deltaTime while
            // the waypoint is farther than that, otherwise a snap onto it.
            if (distance > PersonSpeed * Time.deltaTime)
            {
                direction = direction * PersonSpeed * Time.deltaTime;
            }
            else
            {
                //도착지가 아니라면
                if (isDeparture == true)
                {
                    if (Person_DepartureEnd != Road)
                    {
                        direction = direction * distance;
                        Road.Person = this;
                        Road.CheckNextPoints(Person_DepartureEnd);
                    }
                    //도착지라면
                    else if (Person_DepartureEnd == Road)
                    {
                        direction = direction * distance;
                        IamArrived();
                        isMoving = false;
                    }
                }
                // This check runs after the departure block on the same frame. When IamArrived has
                // just pooled the person, Moving_ReturnObject has already cleared isArrival, so
                // this block is skipped.
                if (isArrival == true)
                {
                    if (Person_ArrivalEnd != Road)
                    {
                        direction = direction * distance;
                        Road.Person = this;
                        Road.CheckNextPoints(Person_ArrivalEnd);
                    }
                    //도착지라면
                    else if (Person_ArrivalEnd == Road)
                    {
                        direction = direction * distance;
                        IamArrived();
                        isMoving = false;
                    }
                }
            }
            // After IamArrived the final move is still applied, and the loop then ends because
            // isMoving is false.
            transform.position += direction;

            yield return null;
        }
    }

    /// <summary>
    /// The car is started before the person is pooled, because Moving_ReturnObject nulls the route
    /// fields being copied here.
    /// </summary>
    public void IamArrived()
    {
        if (isDeparture == true)
        {
            Class_CarName();
            //차 오브젝트 가져오기
            GameObject Car = Singleton<ObjectPool>.Instance.PopFromPool("SCar");
            Controller_Car Car_Script = Car.GetComponent<Controller_Car>();

            Car_Script.Finaldenstination = Finaldenstination;
            Car_Script.Person_DepartureStart = Person_DepartureStart;
            Car_Script.Person_DepartureEnd = Person_DepartureEnd;
            Car_Script.Car_DepartureStart = Car_DepartureStart;
            Car_Script.Car_DepartureEnd = Car_DepartureEnd;
            Car_Script.Person_ArrivalStart = Person_ArrivalStart;
            Car_Script.Person_ArrivalEnd = Person_ArrivalEnd;

            // The car starts exactly on its first waypoint, so its first frame has zero distance:
            // it registers with Car_DepartureStart at once, or calls LeavetheCar if that point is
            // also Car_DepartureEnd.
            Car_Script.Road = Car_DepartureStart;

            Car.transform.position = Car_DepartureStart.transform.position;

            Car.SetActive(true);
            Car_Script.CarMove();

            isDeparture = false;
        }

        Moving_ReturnObject();
    }

    public void Class_CarName()
    {

    }

    /// <summary>
    /// Clears both flags and every route reference, including CarName, so a reused person starts
    /// with nothing set. The caller sets them again before PersonMove.
    /// </summary>
    public void Moving_ReturnObject()
    {
        isDeparture = false;
        isArrival = false;
        Finaldenstination = null;
        Person_DepartureStart = null;
        Person_DepartureEnd = null;
        Car_DepartureStart = null;
        Car_DepartureEnd = null;
        Person_ArrivalStart = null;
        Person_ArrivalEnd = null;
        Road = null;
        PrevPoint = null;
        CarName = null;

        StopAllCoroutines();

        Singleton<ObjectPool>.Instance.PushToPool(ObjectName, this.gameObject);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each of the four parts is rolled separately from 0 to 4, since the int upper bound is
    /// excluded, giving 625 combinations. The tint goes to this component's own part objects.
    /// </summary>
    public void PeopleColorCheck(GameObject Person)
    {
        int HairNumber = UnityEngine.Random.Range(0, 5);
        int HeadNumber = UnityEngine.Random.Range(0, 5);
        int TopNumber = UnityEngine.Random.Range(0, 5);
        int BottomNumber = UnityEngine.Random.Range(0, 5);

        if (HairNumber == 0)
        {
            HairObject.GetComponent<SpriteRenderer>().color = PHair_0;
        }
        
        if (HairNumber == 1)
        {
            HairObject.GetComponent<SpriteRenderer>().color = PHair_1;
        }
       
        if (HairNumber == 2)
        {
            HairObject.GetComponent<SpriteRenderer>().color = PHair_2;
        }
       
        if (HairNumber == 3)
        {
            HairObject.GetComponent<SpriteRenderer>().color = PHair_3;
        }
       
        if (HairNumber == 4)
        {
            HairObject.GetComponent<SpriteRenderer>().color = PHair_4;
        }


        if (HeadNumber == 0)
        {
            HeadObject.GetComponent<SpriteRenderer>().color = PHead_0;
        }
        
        if (HeadNumber == 1)
        {
            HeadObject.GetComponent<SpriteRenderer>().color = PHead_1;
        }
       
        if (HeadNumber == 2)
        {
            HeadObject.GetComponent<SpriteRenderer>().color = PHead_2;
        }
       
        if (HeadNumber == 3)
        {
            HeadObject.GetComponent<SpriteRenderer>().color = PHead_3;
        }
       
        if (HeadNumber == 4)
        {
            HeadObject.GetComponent<SpriteRenderer>().color = PHead_4;
        }


        if (TopNumber == 0)
        {
            TopObject.GetComponent<SpriteRenderer>().color = PTop_0;
        }
        
        if (TopNumber == 1)
        {
            TopObject.GetComponent<SpriteRenderer>().color = PTop_1;
        }
        
        if (TopNumber == 2)
        {
            TopObject.GetComponent<SpriteRenderer>().color = PTop_2;
        }
        
        if (TopNumber == 3)
        {
            TopObject.GetComponent<SpriteRenderer>().color = PTop_3;
        }
        
        if (TopNumber == 4)
        {
            TopObject.GetComponent<SpriteRenderer>().color = PTop_4;
        }


        if (BottomNumber == 0)
        {
            BottomObject.GetComponent<SpriteRenderer>().color = PBottom_0;
        }
        
        if (BottomNumber == 1)
        {
            BottomObject.GetComponent<SpriteRenderer>().color = PBottom_1;
        }
        
        if (BottomNumber == 2)
        {
            BottomObject.GetComponent<SpriteRenderer>().color = PBottom_2;
        }
        
        if (BottomNumber == 3)
        {
            BottomObject.GetComponent<SpriteRenderer>().color = PBottom_3;
        }
        
        if (BottomNumber == 4)
        {
            BottomObject.GetComponent<SpriteRenderer>().color = PBottom_4;
        }

    }
}
