/*
 * Checks the game's opening and the traffic on its map. Cars and pedestrians are driven by their
 * own controllers, and each is checked to end exactly on the waypoint it was sent to, then return
 * to its object pool. CompanyPoints gives the nine company positions, the player's first. Nearest
 * chooses waypoints for the routes the tests set up by hand. The last test checks that the pool
 * reuses a pushed object before it makes a new one.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The start and the map's routes that the cars and pedestrians follow.</summary>
public class StartTests
{
    static GroupManager Group { get { return GroupManager.Instance; } }

    /// <summary>The map points of the player's and the rivals' companies.</summary>
    static List<Vector3> CompanyPoints()
    {
        List<Vector3> points = new List<Vector3>();
        // The player comes first, then Rival1 to Rival8, nine points in all, as many as the nine
        // CarPersonAnimation entries expected once the player is named.
        points.Add(Player.transform.position);
        for (int i = 1; i <= 8; i++) points.Add(N<PlayerInformation>("Rival" + i).transform.position);
        return points;
    }

    [Fact]
    public void Start_WakesTranslatedAndTheMapMoves()
    {
        Scene.Build(1);
        // One simulated second after the scene is built, the greeting shows, three candidates are
        // on offer, and the first translation equals the second cell of the table's first row.
        Engine.Run(1);

        TranslateManager translate = TranslateManager.Instance;
        string english = translate.Language.text.Split('\n')[0].Split(',')[1].Trim();
        Assert.Equal(english, translate.Translation[0].text);
        Assert.True(N<GameObject>("Greeting").activeSelf);
        Assert.Equal(3, Group.Candidate.Count);
        Assert.Equal(3, Menu.StaffRecruitViewportManager.UIObject.Count);

        N<InputField>("PlayerNameInput").text = "Alice";
        // Confirming the name is what fills CarPersonAnimation with nine entries.
        B("NameConfirm").Player_ChangeName();
        Assert.Equal("Alice", Player.PlayerName);
        Assert.Equal(9, Group.CarPersonAnimation.Count);

        // Each car that parks stands on its end point by its company; each passenger walks to its
        // company's door; both go back to their pools.
        Controller_Cloud cloud = ObjectPool.Instance.GetComponentInChildren<Controller_Cloud>();
        Vector3 cloudFrom = cloud.transform.position;
        HashSet<Controller_Car> parked = new HashSet<Controller_Car>();
        Dictionary<Controller_Person, Vector3> walking = new Dictionary<Controller_Person, Vector3>();
        int parkings = 0, walked = 0;
        // 3600 steps of 1/60 of a second make one simulated minute.
        for (int frame = 0; frame < 60 * 60; frame++)
        {
            Engine.Step();
            foreach (Controller_Car car in ObjectPool.Instance.GetComponentsInChildren<Controller_Car>(true))
            {
                if (!car.isArrival)
                {
                    // A car that leaves is removed from the set, so its next arrival is checked
                    // and counted again.
                    parked.Remove(car);
                }
                else if (parked.Add(car))
                {
                    parkings++;
                    // On the step a car arrives, it must stand exactly on its end point, its start
                    // must be one of the start roads, and its destination one of the company
                    // entries.
                    Assert.Equal(car.Car_DepartureEnd.transform.position, car.transform.position);
                    Assert.Contains(car.Car_DepartureStart, Group.StartRoad);
                    Assert.Contains(car.Finaldenstination, Group.CarPersonAnimation);
                }
            }
            foreach (Controller_Person person in ObjectPool.Instance.GetComponentsInChildren<Controller_Person>(true))
            {
                if (person.gameObject.activeSelf && person.Person_ArrivalEnd != null)
                {
                    // The end point is recorded while the pedestrian is active. On the first step
                    // it is inactive, its position must still equal that point.
                    walking[person] = person.Person_ArrivalEnd.transform.position;
                }
                else if (!person.gameObject.activeSelf && walking.ContainsKey(person))
                {
                    Assert.Equal(walking[person], person.transform.position);
                    walking.Remove(person);
                    walked++;
                }
            }
        }
        Assert.True(parkings > 0);
        Assert.True(walked > 0);
        // Both pools hold objects again by the end, and the cloud has moved from where it started.
        Assert.NotEmpty(Pool("SCar").PoolList);
        Assert.NotEmpty(Pool("Person").PoolList);
        Assert.NotEqual(cloudFrom, cloud.transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A car sent from any start road to any company ends on that company's end point (the
    /// nearest road block that is not a crossing, as GroupManager picks it), all driving at once.
    /// </summary>
    [Fact]
    public void Cars_ReachTheirEndPointFromEveryStartRoad()
    {
        Scene.Build(2);
        List<Controller_Car> cars = new List<Controller_Car>();
        foreach (BlockCarWayPoints start in Group.StartRoad)
        {
            foreach (Vector3 company in CompanyPoints())
            {
                // The car's whole route is set before it is activated and CarMove is called, and
                // the test does this for every pair of start road and company.
                Controller_Car car = ObjectPool.Instance.PopFromPool("SCar").GetComponent<Controller_Car>();
                car.Car_DepartureStart = start;
                car.Car_DepartureEnd = Nearest(Group.TempRoad, company, true);
                car.Person_ArrivalStart = Nearest(Group.TempPersonRoad, car.Car_DepartureEnd.transform.position, false);
                car.Person_ArrivalEnd = Nearest(Group.TempPersonRoad, company, false);
                car.Road = start;
                car.transform.position = start.transform.position;
                car.gameObject.SetActive(true);
                car.CarMove();
                cars.Add(car);
            }
        }
        Dictionary<Controller_Car, Vector3> ends = new Dictionary<Controller_Car, Vector3>();
        foreach (Controller_Car car in cars) ends[car] = car.Car_DepartureEnd.transform.position;

        HashSet<Controller_Car> arrived = new HashSet<Controller_Car>();
        // The loop gives the cars up to 30 simulated seconds, and it stops early once every car
        // has arrived.
        for (int frame = 0; frame < 60 * 30 && arrived.Count < cars.Count; frame++)
        {
            Engine.Step();
            foreach (Controller_Car car in cars)
            {
                // A car's position is checked only on the step it first arrives.
                if (car.isArrival && arrived.Add(car)) Assert.Equal(ends[car], car.transform.position);
            }
        }
        Assert.Equal(cars.Count, arrived.Count);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A pedestrian's walk, from the pavement by any company's parking to any company's door, ends
    /// at that door and the pedestrian goes back to the pool.
    /// </summary>
    [Fact]
    public void Pedestrians_WalkEndsAtTheirEndPoint()
    {
        Scene.Build(3);
        Dictionary<Controller_Person, Vector3> ends = new Dictionary<Controller_Person, Vector3>();
        foreach (Vector3 from in CompanyPoints())
        {
            // The start pavement is the one nearest to the parking block by each company. This
            // gives nine starts and nine ends, 81 walks.
            BlockCarWayPoints parking = Nearest(Group.TempRoad, from, true);
            foreach (Vector3 to in CompanyPoints())
            {
                Controller_Person person = ObjectPool.Instance.PopFromPool("Person").GetComponent<Controller_Person>();
                person.Person_ArrivalStart = Nearest(Group.TempPersonRoad, parking.transform.position, false);
                person.Person_ArrivalEnd = Nearest(Group.TempPersonRoad, to, false);
                // The pedestrian is marked as arriving before PersonMove is called.
                person.isArrival = true;
                person.transform.position = person.Person_ArrivalStart.transform.position;
                person.gameObject.SetActive(true);
                person.PersonMove();
                ends[person] = person.Person_ArrivalEnd.transform.position;
            }
        }

        // After a minute every walker must be back in the pool, standing on its end point.
        Engine.Run(60);
        foreach (KeyValuePair<Controller_Person, Vector3> walk in ends)
        {
            Assert.False(walk.Key.gameObject.activeSelf);
            Assert.Equal(walk.Value, walk.Key.transform.position);
        }
        Assert.Empty(Engine.Exceptions);
    }

    static PooledObject Pool(string name)
    {
        return ObjectPool.Instance.Pool.Find(p => p.ObjectName == name);
    }

    /// <summary>The waypoint nearest to a point, as GroupManager picks them (crossings skipped for cars).</summary>
    static T Nearest<T>(List<T> points, Vector3 to, bool skipCrossings) where T : Component
    {
        T best = null;
        // Points 100 or more away are never chosen, so a list with none nearer returns null.
        // Distance uses Vector2, so z is ignored. Because the test is <=, the later of two equally
        // near points wins.
        float distance = 100;
        foreach (T point in points)
        {
            BlockCarWayPoints road = point as BlockCarWayPoints;
            if (skipCrossings && road.isCross) continue;
            float d = Vector2.Distance(to, point.transform.position);
            if (d <= distance)
            {
                distance = d;
                best = point;
            }
        }
        return best;
    }

    [Fact]
    public void Pool_HandsBackAPushedObjectInsteadOfANewOne()
    {
        Scene.Build(5);
        Engine.Run(1);
        GameObject star = ObjectPool.Instance.PopFromPool("Star");
        // A popped object comes out inactive, and pushing it back deactivates it again.
        Assert.False(star.activeSelf);
        star.SetActive(true);
        ObjectPool.Instance.PushToPool("Star", star);
        Assert.False(star.activeSelf);
        // The next pop returns that same object, and the one after returns a different object.
        Assert.Same(star, ObjectPool.Instance.PopFromPool("Star"));
        Assert.NotSame(star, ObjectPool.Instance.PopFromPool("Star"));
        Assert.Empty(Engine.Exceptions);
    }
}
