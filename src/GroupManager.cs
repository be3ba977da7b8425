/*
 * Runs the office scene's background activity and its staff and ranking lists from one scene
 * singleton that other scripts reach through Instance. Start launches an endless loop that sends
 * pooled cars from a random start road towards a random company and floats a cloud on every pass.
 * It also fills the recruit list with candidates whose UI bars are paired one to one with staff
 * objects, and a per-second countdown redraws that list when the timer runs out. Rank_Download
 * rebuilds Rank_Final from RankGame, sorted by download or revenue, and stores the top value on
 * MenuManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroupManager : MonoBehaviour
{
    [Header("Player Information")]
    public PlayerInformation Player;

    /// <summary>
    /// Seconds left until the candidate list is redrawn; CandidateCountdown lowers it by 1 each
    /// second and sets it back to RefreshCandidate when it reaches 0.
    /// </summary>
    public float RefreshCandidate_Current = 0;


    [Header("Player Group Data For Save Information")]
    public List<PlayerInformation> DataCompany = new List<PlayerInformation>();
    public List<PlayerInformation> Competitor = new List<PlayerInformation>();
    public List<StaffInformation> Candidate = new List<StaffInformation>();

    /// <summary>
    /// Length of a full candidate countdown, in seconds.
    /// </summary>
    float RefreshCandidate = 300f;  //'√ ±«•Ω√

    /// <summary>
    /// RankGame is the source list and is never changed here; Rank_first is a working copy that
    /// Rank_Download empties, and Rank_Final receives the sorted result.
    /// </summary>
    public List<GameInformation> RankGame = new List<GameInformation>();
    public List<GameInformation> Rank_first = new List<GameInformation>();
    public List<GameInformation> Rank_Final = new List<GameInformation>();

    /// <summary>
    /// CheckList turns the menu indicators on or off depending on whether these two lists are
    /// empty.
    /// </summary>
    public List<GameInformation> OnDeveloping = new List<GameInformation>();
    public List<StaffInformation> OnEducating = new List<StaffInformation>();
    public List<float> Genre_DevelopingTime = new List<float>();


    [Header("Project Information")]
    public bool isHeadHunter = false;

    /// <summary>
    /// Companies that cars can drive to; while this list is empty the Animation loop spawns clouds
    /// only.
    /// </summary>
    [Header("Road Information")]
    public List<CompanyInformation> CarPersonAnimation= new List<CompanyInformation>();
    /// <summary>
    /// Start roads for cars, indexed by a random 0 to 3, so the loop reads entries 0 through 3.
    /// </summary>
    public List<BlockCarWayPoints> StartRoad = new List<BlockCarWayPoints>();
    /// <summary>
    /// Candidate end points for the car leg; only entries whose isCross is false are picked.
    /// </summary>
    public List<BlockCarWayPoints> TempRoad = new List<BlockCarWayPoints>();
    /// <summary>
    /// Walkway points for the person leg, searched both from the car's end point and from the
    /// destination.
    /// </summary>
    public List<BlockPersonWayPoints> TempPersonRoad = new List<BlockPersonWayPoints>();

    [Header("Cloud Information")]
    public List<Sprite> CloudImage = new List<Sprite>();
    public List<Transform> LeftStart = new List<Transform>();
    public List<Transform> LeftEnd = new List<Transform>();
    public List<Transform> RightStart = new List<Transform>();
    public List<Transform> RightEnd = new List<Transform>();

    /// <summary>
    /// Set in Awake, which runs before any Start, so other scripts can use GroupManager.Instance
    /// from their own Start.
    /// </summary>
    public static GroupManager Instance;
    private void Awake()
    {
        Instance = this;

    }

    /// <summary>
    /// The coroutine is started by name. The first candidate batch is drawn here, and that call
    /// also starts the refresh countdown.
    /// </summary>
    public void Start()
    {
        StartCoroutine("Animation");

        CandidateRefresh();
    }

 
    /// <summary>
    /// Mirrors the two work lists onto the menu: an indicator is active exactly when its list has
    /// at least one entry.
    /// </summary>
    public void CheckList()
    {
        //∞·∞˙π¯∞Ì∏Æ Ωƒ Alarm
        if(OnDeveloping.Count > 0)
        {
            MenuManager.Instance.DevelopementActive.SetActive(true);
        }
        else
        {
            MenuManager.Instance.DevelopementActive.SetActive(false);
        }

        //øœ∑·∆±
        if(OnEducating.Count > 0)
        {
            MenuManager.Instance.EducationActive.SetActive(true);
        }
        else
        {
            MenuManager.Instance.EducationActive.SetActive(false);
        }

    }

    //¿¸√º Animation √≥∏Æ
    IEnumerator Animation()
    {
        // The first pass and every pass before the first car use 5 seconds; after a car spawns,
        // the gap stays at the last random value until another car changes it.
        WaitForSeconds Delay = new WaitForSeconds(5);

        while (true)
        {
            // Each pass does at most one car and always one cloud.
            if (Instance.CarPersonAnimation.Count > 0)
            {
                 
                GameObject Car = ObjectPool.Instance.PopFromPool("SCar");    
                Controller_Car CarMove = Car.GetComponent<Controller_Car>();

                //Road
                int Road = Random.Range(0, 4);
                // Random.Range on ints excludes the upper bound, so with 3 companies the index is
                // 0, 1 or 2.
                int Destination_Number = Random.Range(0, CarPersonAnimation.Count);

                //Destination
                {
                    // Destination_Number is drawn among the companies on the map, however many
                    // there are, so this check holds.
                    if (Destination_Number < CarPersonAnimation.Count)
                    {
                        CarMove.Finaldenstination = CarPersonAnimation[Destination_Number];
                        CarMove.Car_DepartureStart = StartRoad[Road];

         
                        BlockCarWayPoints Car_DepartureEnd = null;
                        BlockPersonWayPoints Person_ArrivalStart = null;
                        BlockPersonWayPoints Person_ArrivalEnd = null;

                        // Only points within 100 units of their reference count. Because the tests
                        // use <=, the later of two equally near points wins.
                        float Distance_Departure = 100;
                        float Distance_Arrival = 100;
                        float Distance_Destination = 100;

                        //Car Depature
                        for (int i = 0; i < Instance.TempRoad.Count; i++)
                        {
                            // Finds the non-crossing road point closest to the destination
                            // company, where the car leg ends.
                            float Distance = Vector2.Distance(CarMove.Finaldenstination.transform.position, Instance.TempRoad[i].transform.position);

                            if (Distance <= Distance_Departure)
                            {
                                if (!(Instance.TempRoad[i]).isCross)
                                {
                                    Distance_Departure = Distance;
                                    Car_DepartureEnd = Instance.TempRoad[i];
                                }
                            }
                        }

                        //Person Depature
                        for (int i = 0; i < Instance.TempPersonRoad.Count; i++)
                        {
                            // Person leg start: the walkway point nearest to where the car stops.
                            float Distance = Vector2.Distance(Car_DepartureEnd.transform.position, Instance.TempPersonRoad[i].transform.position);

                            if (Distance <= Distance_Arrival)
                            {
                                Distance_Arrival = Distance;
                                Person_ArrivalStart = Instance.TempPersonRoad[i];
                            }
                        }

                        //Person Destination
                        for (int i = 0; i < Instance.TempPersonRoad.Count; i++)
                        {
                            // Person leg end: the walkway point nearest to the destination
                            // company.
                            float Distance = Vector2.Distance(CarMove.Finaldenstination.transform.position, Instance.TempPersonRoad[i].transform.position);

                            if (Distance <= Distance_Destination)
                            {
                                Distance_Destination = Distance;
                                Person_ArrivalEnd = Instance.TempPersonRoad[i];
                            }
                        }

                        CarMove.Car_DepartureEnd = Car_DepartureEnd;
                        CarMove.Person_ArrivalStart = Person_ArrivalStart;
                        CarMove.Person_ArrivalEnd = Person_ArrivalEnd;

                        //Car

                        CarMove.Road = CarMove.Car_DepartureStart;

                        // The car is moved to its start road before it is activated, so it appears
                        // there; CarMove then begins the drive using the fields set above.
                        Car.transform.position = CarMove.Car_DepartureStart.transform.position;
                        Car.SetActive(true);
                        CarMove.CarMove();

                        // Integer range 2 to 6 exclusive, so the next pass waits 2, 3, 4 or 5
                        // seconds.
                        int iRandomStart = Random.Range(2, 6);
                        Delay = new WaitForSeconds(iRandomStart);
                    }
                    else
                    {
                        //∞⁄º“πÙ¿Ã πÆø°¿‚»˘
                        ObjectPool.Instance.PushToPool("SCar", Car);
                        this.gameObject.SetActive(false);
                    }
                }

            }
           
            // A cloud is popped and set up on every pass, whether or not a car was sent.
            GameObject Cloud_Left = ObjectPool.Instance.PopFromPool("Cloud");
            Controller_Cloud CloudMove_L = Cloud_Left.GetComponent<Controller_Cloud>();
            Cloud_Left.SetActive(true);
            CloudMove_L.GoSetting();

            // One yield per pass, so the car and the cloud of a pass appear in the same frame.
            yield return Delay;
        }
    }

    /// <summary>
    /// Draws a fresh recruit list: 3 candidates normally, or 1 when AdManager's HeadHunterReady
    /// flag is set, and then the flag is cleared.
    /// </summary>
    public void CandidateRefresh()
    {
        if (!AdManager.Instance.HeadHunterReady)
        {
            // The recruit UI bars go back to the pool first so the list only shows the new batch;
            // a hired candidate's bar left the list at hiring, so the others' staff go back too.
            for (int i = 0; i < MenuManager.Instance.StaffRecruitViewportManager.UIObject.Count; i++)
            {
                ObjectPool.Instance.PushToPool("Staff", MenuManager.Instance.StaffRecruitViewportManager.UIObject[i].Staff.gameObject);
                ObjectPool.Instance.PushToPool("RecruitUI", MenuManager.Instance.StaffRecruitViewportManager.UIObject[i].gameObject);
            }
            MenuManager.Instance.StaffRecruitViewportManager.UIObject.Clear();
            Candidate.Clear();

            // Candidate and UIObject are appended in the same order, so index i in one matches
            // index i in the other.
            for (int i = 0; i < 3; i++)
            {
                //πˆø˘ √ ±‚»≠
                GameObject Staff = ObjectPool.Instance.PopFromPool("Staff");
                // A pooled staff object is re-rolled by RandomStaffSetting before it is listed, so
                // earlier values do not carry over.
                Staff.GetComponent<StaffInformation>().RandomStaffSetting();
                Candidate.Add(Staff.GetComponent<StaffInformation>());
                Staff.SetActive(true);

                //UI
                GameObject Staff_UI = ObjectPool.Instance.PopFromPool("RecruitUI");
                // Passing false keeps the bar's local layout values rather than its world position
                // under RecruitParent.
                Staff_UI.transform.SetParent(MenuManager.Instance.RecruitParent, false);
                MenuManager.Instance.StaffRecruitViewportManager.UIObject.Add(Staff_UI.GetComponent<UIObjectBar>());

                // The scale is set after reparenting; new Vector3(1, 1) leaves z at 0.
                Staff_UI.transform.localScale = new Vector3(1, 1);
                Staff_UI.SetActive(true);

                // The bar is bound to its staff before Information_Staff runs, and its button gets
                // the same staff for the profile view.
                Staff_UI.GetComponent<UIObjectBar>().Staff = Staff.GetComponent<StaffInformation>();
                Staff_UI.GetComponent<UIObjectBar>().Information_Staff();
                Staff_UI.GetComponentInChildren<ButtonEvent>().ProfileInformation = Staff.GetComponent<StaffInformation>();
            }

            // Each refresh starts another countdown coroutine by name.
            StartCoroutine("CandidateCountdown");
        }
        else
        {
            for (int i = 0; i < MenuManager.Instance.StaffRecruitViewportManager.UIObject.Count; i++)
            {
                ObjectPool.Instance.PushToPool("Staff", MenuManager.Instance.StaffRecruitViewportManager.UIObject[i].Staff.gameObject);
                ObjectPool.Instance.PushToPool("RecruitUI", MenuManager.Instance.StaffRecruitViewportManager.UIObject[i].gameObject);
            }
            MenuManager.Instance.StaffRecruitViewportManager.UIObject.Clear();
            Candidate.Clear();

            // The loop runs once, so this path draws a single candidate.
            for (int i = 0; i < 1; i++)
            {
                //πˆø˘ √ ±‚»≠
                GameObject Staff = ObjectPool.Instance.PopFromPool("Staff");
                Staff.GetComponent<StaffInformation>().RandomStaffSetting();
                Candidate.Add(Staff.GetComponent<StaffInformation>());
                Staff.SetActive(true);

                //UI
                GameObject Staff_UI = ObjectPool.Instance.PopFromPool("RecruitUI");
                Staff_UI.transform.SetParent(MenuManager.Instance.RecruitParent, false);
                MenuManager.Instance.StaffRecruitViewportManager.UIObject.Add(Staff_UI.GetComponent<UIObjectBar>());

                Staff_UI.transform.localScale = new Vector3(1, 1);
                Staff_UI.SetActive(true);

                Staff_UI.GetComponent<UIObjectBar>().Staff = Staff.GetComponent<StaffInformation>();
                Staff_UI.GetComponent<UIObjectBar>().Information_Staff();
                Staff_UI.GetComponentInChildren<ButtonEvent>().ProfileInformation = Staff.GetComponent<StaffInformation>();
            }

            StartCoroutine("CandidateCountdown");

            // The flag is cleared after the draw, so the next refresh goes back to 3 candidates.
            AdManager.Instance.HeadHunterReady = false;
        }
    }

    /// <summary>
    /// Counts RefreshCandidate_Current down once per second. If it is already 0, the loop is
    /// skipped, the timer resets to 300 and a new batch is drawn at once.
    /// </summary>
    IEnumerator CandidateCountdown()
    {
        WaitForSeconds Delay = new WaitForSeconds(1);

        while (RefreshCandidate_Current > 0)
        {
            RefreshCandidate_Current--; 
            yield return Delay;
        }

        // After the loop the value is at most 0, so the reset and redraw follow every countdown.
        if(RefreshCandidate_Current <= 0)
        {
            RefreshCandidate_Current = RefreshCandidate;
            CandidateRefresh();
        }
  
    }

    /// <summary>
    /// True ranks by Download and false by Revenue; both clear the outputs and reset MenuManager's
    /// maxima to 0 before rebuilding them.
    /// </summary>
    public void Rank_Download(bool Download)
    {
        Rank_first.Clear();
        Rank_Final.Clear();

        MenuManager.Instance.Rank_MaxDownload = 0;
        MenuManager.Instance.Rank_MaxRevenue = 0;

        if (Download)
        {
            // Selection sort: each pass moves the largest remaining entry from Rank_first to
            // Rank_Final, so Rank_Final ends in descending order and Rank_first ends empty.
            for (int i = 0; i < RankGame.Count; i++)
            {
                Rank_first.Add(RankGame[i]);
            }

            while (Rank_first.Count > 0)
            {
                // With >= the last of equal values wins. Downloads [5, 9, 9] give index 2 first,
                // then 1, then 0, and Rank_MaxDownload ends at 9.
                int Down_Max = 0;
                int k = 0;
                for (int j = 0; j < Rank_first.Count; j++)
                {
                    if (Rank_first[j].Download >= Down_Max)
                    {
                        Down_Max = Rank_first[j].Download;
                        if (Down_Max >= MenuManager.Instance.Rank_MaxDownload)
                        {
                            MenuManager.Instance.Rank_MaxDownload = Rank_first[j].Download;
                        }
                        k = j;
                    }

                }

                // k starts at 0, so index 0 is taken when no entry reaches Down_Max.
                Rank_Final.Add(Rank_first[k]);
                Rank_first.Remove(Rank_first[k]);
            }
        }

        //Revenue
        if (!Download)
        {
            for (int i = 0; i < RankGame.Count; i++)
            {
                Rank_first.Add(RankGame[i]);
            }

            while (Rank_first.Count > 0)
            {
                // Same pass as the download branch but on float Revenue; Rank_MaxRevenue ends as
                // the largest revenue seen.
                float Revenue_Max = 0;
                int k = 0;
                for (int j = 0; j < Rank_first.Count; j++)
                {
                    if (Rank_first[j].Revenue >= Revenue_Max)
                    {
                        Revenue_Max = Rank_first[j].Revenue;
                        if (Revenue_Max >= MenuManager.Instance.Rank_MaxRevenue)
                        {
                            MenuManager.Instance.Rank_MaxRevenue = Rank_first[j].Revenue;
                        }
                        k = j;
                    }

                }

                // Each pass removes one entry, so the loop runs exactly RankGame.Count times.
                Rank_Final.Add(Rank_first[k]);
                Rank_first.Remove(Rank_first[k]);
            }
        }
    }
}
