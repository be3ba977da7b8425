/*
 * Moves one pooled car along car waypoints to a drop-off point, then hands its route to a pooled
 * person and returns itself to the pool. A caller fills the route fields and Road, places the car
 * and calls CarMove, which starts a coroutine that runs once per frame. Each frame the car steps
 * toward Road, shows the one of its eight sprites that matches its heading, and on reaching Road
 * either registers with that waypoint through Road.Car and CheckNextPoints or, at
 * Car_DepartureEnd, calls LeavetheCar. Two seconds after that, Moving_ReturnObject clears the
 * route and pools the car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using System;

public class Controller_Car : MonoBehaviour
{
    [Header("Car Information")]
    public string ObjectName;
    /// <summary>
    /// World units per second; each frame's step is CarSpeed times Time.deltaTime.
    /// </summary>
    public float CarSpeed;

    /// <summary>
    /// One sprite object per heading. The coroutine keeps the sprite that matches the direction to
    /// Road active, and CarColorCheck tints all eight alike.
    /// </summary>
    public GameObject LeftUp;
    public GameObject LeftDown;
    public GameObject RightUp;
    public GameObject RightDown;
    public GameObject Up;
    public GameObject Down;
    public GameObject Left;
    public GameObject Right;

    /// <summary>
    /// Dust timer: DustTime counts down in seconds. Each time it runs out, DustNumber is redrawn
    /// and isDusting is raised, and this class only ever sets isDusting to true.
    /// </summary>
    bool isDusting;
    float DustTime;
    int DustNumber;

    [Header("MoveInformation")]
    public CompanyInformation Finaldenstination;
    public BlockPersonWayPoints Person_DepartureStart;
    public BlockPersonWayPoints Person_DepartureEnd;
    public BlockCarWayPoints Car_DepartureStart;
    public BlockCarWayPoints Car_DepartureEnd;
    public BlockPersonWayPoints Person_ArrivalStart;
    public BlockPersonWayPoints Person_ArrivalEnd;

    [Header("Person Information")]
    public bool isArrival;
    public bool isNew;

    [Header("Current Road Information")]
    public BlockCarWayPoints Road;
    public BlockCarWayPoints PrevPoint;

    [Header("Car Color")]
    public bool isColorCar;
    public Color32 CarColor1;
    public Color32 CarColor2;
    public Color32 CarColor3;
    public Color32 CarColor4;
    public Color32 CarColor5;
    public Color32 CarColor6;

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so Colour is 0 to 5 and each of the six
    /// colours is equally likely. All eight sprites get the same colour so the car keeps its colour
    /// when it turns.
    /// </summary>
    public void CarColorCheck()
    {
        int Colour = UnityEngine.Random.Range(0, 6);

        if (Colour == 0)
        {
            LeftUp.GetComponent<SpriteRenderer>().color = CarColor1;
            LeftDown.GetComponent<SpriteRenderer>().color = CarColor1;
            RightUp.GetComponent<SpriteRenderer>().color = CarColor1;
            RightDown.GetComponent<SpriteRenderer>().color = CarColor1;
            Up.GetComponent<SpriteRenderer>().color = CarColor1;
            Down.GetComponent<SpriteRenderer>().color = CarColor1;
            Left.GetComponent<SpriteRenderer>().color = CarColor1;
            Right.GetComponent<SpriteRenderer>().color = CarColor1;
        }

        if (Colour == 1)
        {
            LeftUp.GetComponent<SpriteRenderer>().color = CarColor2;
            LeftDown.GetComponent<SpriteRenderer>().color = CarColor2;
            RightUp.GetComponent<SpriteRenderer>().color = CarColor2;
            RightDown.GetComponent<SpriteRenderer>().color = CarColor2;
            Up.GetComponent<SpriteRenderer>().color = CarColor2;
            Down.GetComponent<SpriteRenderer>().color = CarColor2;
            Left.GetComponent<SpriteRenderer>().color = CarColor2;
            Right.GetComponent<SpriteRenderer>().color = CarColor2;
        }

        if (Colour == 2)
        {
            LeftUp.GetComponent<SpriteRenderer>().color = CarColor3;
            LeftDown.GetComponent<SpriteRenderer>().color = CarColor3;
            RightUp.GetComponent<SpriteRenderer>().color = CarColor3;
            RightDown.GetComponent<SpriteRenderer>().color = CarColor3;
            Up.GetComponent<SpriteRenderer>().color = CarColor3;
            Down.GetComponent<SpriteRenderer>().color = CarColor3;
            Left.GetComponent<SpriteRenderer>().color = CarColor3;
            Right.GetComponent<SpriteRenderer>().color = CarColor3;
        }

        if (Colour == 3)
        {
            LeftUp.GetComponent<SpriteRenderer>().color = CarColor4;
            LeftDown.GetComponent<SpriteRenderer>().color = CarColor4;
            RightUp.GetComponent<SpriteRenderer>().color = CarColor4;
            RightDown.GetComponent<SpriteRenderer>().color = CarColor4;
            Up.GetComponent<SpriteRenderer>().color = CarColor4;
            Down.GetComponent<SpriteRenderer>().color = CarColor4;
            Left.GetComponent<SpriteRenderer>().color = CarColor4;
            Right.GetComponent<SpriteRenderer>().color = CarColor4;
        }

        if (Colour == 4)
        {
            LeftUp.GetComponent<SpriteRenderer>().color = CarColor5;
            LeftDown.GetComponent<SpriteRenderer>().color = CarColor5;
            RightUp.GetComponent<SpriteRenderer>().color = CarColor5;
            RightDown.GetComponent<SpriteRenderer>().color = CarColor5;
            Up.GetComponent<SpriteRenderer>().color = CarColor5;
            Down.GetComponent<SpriteRenderer>().color = CarColor5;
            Left.GetComponent<SpriteRenderer>().color = CarColor5;
            Right.GetComponent<SpriteRenderer>().color = CarColor5;
        }

        if (Colour == 5)
        {
            LeftUp.GetComponent<SpriteRenderer>().color = CarColor6;
            LeftDown.GetComponent<SpriteRenderer>().color = CarColor6;
            RightUp.GetComponent<SpriteRenderer>().color = CarColor6;
            RightDown.GetComponent<SpriteRenderer>().color = CarColor6;
            Up.GetComponent<SpriteRenderer>().color = CarColor6;
            Down.GetComponent<SpriteRenderer>().color = CarColor6;
            Left.GetComponent<SpriteRenderer>().color = CarColor6;
            Right.GetComponent<SpriteRenderer>().color = CarColor6;
        }
    }

    /// <summary>
    /// Must be called on an active object because it starts a coroutine. Sprite colours are
    /// rerolled only when isColorCar is set, and otherwise they are left as they are.
    /// </summary>
    public void CarMove()
    {
        if(isColorCar == true)
        {
            CarColorCheck();
        }

        // Float Random.Range includes both ends, so the first dust comes 5 to 10 seconds after the
        // start.
        DustTime = UnityEngine.Random.Range(5.0f, 10.0f);

        StartCoroutine("CarMoveCoroutine");
    }

    IEnumerator CarMoveCoroutine()
    {
        bool isMoving = true;

        while (isMoving == true)
        {
            // Adding a fresh interval to the countdown, rather than resetting it, keeps any
            // overshoot: at DustTime -0.01 and a draw of 6, the next dust is 5.99 seconds away.
            DustTime -= Time.deltaTime;

            if(DustTime <= 0)
            {
                // The int upper bound is excluded, so the result is 1 to 4.
                DustNumber = UnityEngine.Random.Range(1, 5);

                if(isDusting == false)
                {
                    isDusting = true;
                }

                DustTime += UnityEngine.Random.Range(5.0f, 10.0f);
            }

            Vector3 dir = Road.transform.position - transform.position;
            // Atan2 takes x before y, so the angle is measured clockwise from straight up: 0 is
            // up, 90 right, -90 left, and plus or minus 180 down. A heading of (0.866, 0.5) gives
            // 60, which falls in the first band below and shows RightUp.
            Vector2 Heading = (Road.transform.position - transform.position).normalized;
            float Angle = Mathf.Atan2(Heading.x, Heading.y) * 180 / Mathf.PI;
            // Angleimsi is set to 720 on every pass, and Atan2 in degrees stays within -180 to
            // 180, so the block below runs every frame.
            float Angleimsi = 720.0f;

            if (Angle != Angleimsi)
            {

                // Each band is 20 degrees wide and centred on an axis or a diagonal. It hides the
                // other sprites and shows the matching one. An angle between bands, such as 30 or
                // 145, matches no band and leaves the previous sprite showing.
                if (Angle >= 50.0f && Angle <= 70.0f)
                {
                    LeftDown.SetActive(false);
                    RightUp.SetActive(false);
                    RightDown.SetActive(false);
                    Up.SetActive(false);
                    Down.SetActive(false);
                    Left.SetActive(false);
                    Right.SetActive(false);
                    LeftUp.SetActive(false);

                    RightUp.SetActive(true);
                }

                // Around -120 degrees: down and to the left.
                if (Angle >= -130.0f && Angle <= -110.0f)
                {
                    LeftUp.SetActive(false);
                    RightUp.SetActive(false);
                    RightDown.SetActive(false);
                    Up.SetActive(false);
                    Down.SetActive(false);
                    Left.SetActive(false);
                    Right.SetActive(false);

                    LeftDown.SetActive(true);
                }

                // Around -60 degrees: up and to the left.
                if (Angle >= -70.0f && Angle <= -50.0f)
                {
                    RightUp.SetActive(false);
                    Up.SetActive(false);
                    Down.SetActive(false);
                    Left.SetActive(false);
                    Right.SetActive(false);
                    LeftDown.SetActive(false);
                    RightDown.SetActive(false);

                    LeftUp.SetActive(true);
                }

                // Around 120 degrees: down and to the right.
                if (Angle >= 110.0f && Angle <= 130.0f)
                {
                    LeftUp.SetActive(false);
                    RightUp.SetActive(false);
                    Up.SetActive(false);
                    Down.SetActive(false);
                    Left.SetActive(false);
                    Right.SetActive(false);
                    LeftDown.SetActive(false);

                    RightDown.SetActive(true);
                }

                // The two halves together cover -20 to 20, heading up.
                if ((Angle >= 0.0f && Angle <= 20.0f) || (Angle >= -20.0f && Angle <= 0.0f))
                {
                    LeftUp.SetActive(false);
                    RightUp.SetActive(false);
                    RightDown.SetActive(false);
                    Left.SetActive(false);
                    Right.SetActive(false);
                    LeftDown.SetActive(false);
                    Down.SetActive(false);
                    Up.SetActive(true);
                }

                // Headings that point down, on both sides of the plus or minus 180 seam.
                if ((Angle >= 160.0f && Angle <= 180.0f) || (Angle >= -179f && Angle <= -160.0f))
                {
                    LeftUp.SetActive(false);
                    RightUp.SetActive(false);
                    RightDown.SetActive(false);
                    Left.SetActive(false);
                    Right.SetActive(false);
                    LeftDown.SetActive(false);
                    Up.SetActive(false);
                    Down.SetActive(true);
                }

                if (Angle >= -100.0f && Angle <= -80.0f)
                {
                    RightUp.SetActive(false);
                    Up.SetActive(false);
                    Down.SetActive(false);
                    Right.SetActive(false);
                    LeftDown.SetActive(false);
                    RightDown.SetActive(false);
                    LeftUp.SetActive(false);
                    Left.SetActive(true);
                }

                if (Angle >= 80.0f && Angle <= 100.0f)
                {
                    RightUp.SetActive(false);
                    Up.SetActive(false);
                    Down.SetActive(false);
                    Left.SetActive(false);
                    LeftDown.SetActive(false);
                    RightDown.SetActive(false);
                    LeftUp.SetActive(false);
                    Right.SetActive(true);
                }

                Angleimsi = Angle;
            }

            Vector3 direction = dir.normalized;
            float distance = dir.magnitude;

            // The car takes a full step while the waypoint is farther than one frame's travel.
            // With CarSpeed 2 and a 0.02 second frame the step is 0.04, so at a distance of 0.03
            // the else branch runs and the car lands exactly on the waypoint.
            if (distance > CarSpeed * Time.deltaTime)
            {
                direction = direction * CarSpeed * Time.deltaTime;
            }
            else
            {
                // At the drop-off point LeavetheCar spawns the person, and the loop ends after
                // this frame's move and yield.
                if (Car_DepartureEnd == Road)
                {
                    direction = direction * distance;

                    LeavetheCar();
                    isMoving = false;
                }

                else if (Car_DepartureEnd != Road)
                {
                    direction = direction * distance;
                    // At any other waypoint the car registers with it and passes the final target
                    // to CheckNextPoints. Nothing in this class changes Road, so the next frame
                    // aims at whatever Road holds after that call.
                    Road.Car = this;
                    Road.CheckNextPoints(Car_DepartureEnd);
                }
            }
            transform.position += direction;

            yield return null;
        }
    }

    /// <summary>
    /// Copies the whole route to a pooled "Person" and starts it walking from Person_ArrivalStart.
    /// The car stays on screen for two more seconds. The person's flags are set before PersonMove
    /// because PersonMove picks its start waypoint from them.
    /// </summary>
    public void LeavetheCar()
    {
        isArrival = true;
        GameObject Person = Singleton<ObjectPool>.Instance.PopFromPool("Person");
        Controller_Person Person_Script = Person.GetComponent<Controller_Person>();

        Person_Script.Finaldenstination = Finaldenstination;
        Person_Script.Person_DepartureStart = Person_DepartureStart;
        Person_Script.Person_DepartureEnd = Person_DepartureEnd;
        Person_Script.Car_DepartureStart = Car_DepartureStart;
        Person_Script.Car_DepartureEnd = Car_DepartureEnd;
        Person_Script.Person_ArrivalStart = Person_ArrivalStart;
        Person_Script.Person_ArrivalEnd = Person_ArrivalEnd;

        Person_Script.isDeparture = false;
        Person_Script.isArrival = true;

        // The person starts exactly on Person_ArrivalStart, so its first frame has zero distance
        // and it registers with that waypoint at once.
        Person_Script.Road = Person_ArrivalStart;

        Person.transform.position = Person_ArrivalStart.transform.position;

        Person_Script.PeopleColorCheck(Person);

        Person.SetActive(true);
        Person_Script.PersonMove();

        // Invoke counts scaled game time. By then the coroutine has left its loop, so only the
        // pooling remains.
        Invoke("Moving_ReturnObject", 2.0f);
    }

    public void Class_CarReturn()
    {

    }

    /// <summary>
    /// Nulls every route reference so that a reused car starts with no leftover route.
    /// StopAllCoroutines ends CarMoveCoroutine before the object is pushed to the pool under
    /// ObjectName and deactivated.
    /// </summary>
    public void Moving_ReturnObject()
    {
        isArrival = false;
        isNew = false;

        isNew = false;
        Finaldenstination = null;
        Person_DepartureStart = null;
        Person_DepartureEnd = null;
        Car_DepartureStart = null;
        Car_DepartureEnd = null;
        Person_ArrivalStart = null;
        Person_ArrivalEnd = null;
        Road = null;
        PrevPoint = null;

        StopAllCoroutines();

        Singleton<ObjectPool>.Instance.PushToPool(ObjectName, this.gameObject);
        this.gameObject.SetActive(false);
    }
}
