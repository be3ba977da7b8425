using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The map part of the scene: the camera, the touch panel, the nine companies' map points, the
    /// roads and pavements the cars and pedestrians follow, the cloud paths, and the prefabs of
    /// every object pool.
    /// </summary>
    public static partial class Scene
    {
        /// <summary>
        /// The map is a grid of 3 x 3 blocks, Block world units wide. Crossings sit at the block
        /// corners, one road block halfway along each side; a company stands in each block, a
        /// little below its middle, so its nearest road block is the one under it (its parking).
        /// </summary>
        const float Block = 10f;

        /// <summary>The blocks of the player and of the eight rivals, in the order of Names "Player", "Rival1".."Rival8".</summary>
        static readonly int[,] CompanyBlocks =
        {
            { 1, 1 },
            { 0, 0 }, { 1, 0 }, { 2, 0 },
            { 0, 1 }, { 2, 1 },
            { 0, 2 }, { 1, 2 }, { 2, 2 },
        };

        /// <summary>The map point of a company in block (bx, by); a tap there selects it.</summary>
        static Vector3 CompanyPoint(int bx, int by)
        {
            return new Vector3(bx * Block + Block * 0.5f, by * Block + Block * 0.45f, 0);
        }

        // Building levels 0 to 11 of every company: price, upkeep per day and construction seconds.
        static readonly float[] BuildingPrice = { 0, 1000, 10000, 50000, 200000, 500000, 1000000, 3000000, 10000000, 30000000, 100000000, 300000000 };
        static readonly float[] BuildingMaintenance = { 0, 1000, 5000, 20000, 60000, 150000, 300000, 800000, 2000000, 5000000, 12000000, 30000000 };
        static readonly float[] BuildingTime = { 0, 120, 300, 900, 1800, 3600, 7200, 14400, 28800, 43200, 64800, 86400 };

        /// <summary>The manager of that type, as BuildManagers named it.</summary>
        static T Manager<T>() where T : Component
        {
            return (T)Names[typeof(T).Name];
        }

        static void BuildMap()
        {
            GroupManager group = Manager<GroupManager>();

            // Camera: orthographic, looking at the middle of the map.
            Camera camera = Add<Camera>("Main Camera");
            camera.gameObject.tag = "MainCamera";
            camera.transform.position = new Vector3(Block * 1.5f, Block * 1.5f, -10);
            camera.orthographicSize = Block * 2;
            Name("Camera", camera);

            EventSystem eventSystem = Add<EventSystem>("EventSystem");
            BuildTouchPanel(eventSystem);

            GameObject map = Obj("Map");

            // The player and the rivals, each at its block's company point.
            PlayerInformation[] owners = new PlayerInformation[CompanyBlocks.GetLength(0)];
            for (int i = 0; i < owners.Length; i++)
            {
                string name = i == 0 ? "Player" : "Rival" + i;
                PlayerInformation owner = Add<PlayerInformation>(name, map.transform);
                owner.transform.position = CompanyPoint(CompanyBlocks[i, 0], CompanyBlocks[i, 1]);
                owner.isPlayer = i == 0;
                owner.PlayerName = "";
                owners[i] = Name(name, owner);
            }
            group.Player = owners[0];
            // The player's picture shows on the top bar, the profile tab and in camera mode, and
            // the company logo on the profile tab; the rivals' stay blank.
            Transform profile = ((InputField)Names["PlayerNameInput"]).transform.parent;
            owners[0].PlayerMainScreenProfile = Add<Image>("PlayerPicture", topBar);
            owners[0].PlayerProfileScreenProfile = Add<Image>("PlayerPicture", profile);
            owners[0].CameraProfile = Add<Image>("PlayerPicture", ((GameObject)Names["CameraMode"]).transform);
            owners[0].CompanyProfileScreenLogo = Add<Image>("CompanyLogo", profile);
            group.Competitor = new List<PlayerInformation>(owners).GetRange(1, owners.Length - 1);
            group.DataCompany = new List<PlayerInformation>(owners);

            BuildRoads(map.transform, group);
            BuildPavements(map.transform);
            BuildClouds(map.transform, group);
        }

        /// <summary>The map's touch panel and the building panel it fills.</summary>
        static void BuildTouchPanel(EventSystem eventSystem)
        {
            TouchPanel touch = Name("TouchPanel", Add<TouchPanel>("TouchPanel", canvas));
            typeof(TouchPanel).GetField("eventSystem", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(touch, eventSystem);

            // The building panel is MenuManager's Information_ConstructBuilding: a construction
            // view with the button that finishes it early, an information view, and an upgrade
            // view whose button opens the upgrade panel of the asset tab.
            MenuManager menu = Manager<MenuManager>();
            Transform panel = menu.Information_ConstructBuilding.transform;
            touch.Construct = Obj("Construct", panel);
            touch.Information = Obj("Information", panel);
            touch.Upgarde = Obj("Upgrade", panel);
            touch.CompanyLogo = Add<Image>("CompanyLogo", panel);
            touch.CompanyName = Add<Text>("CompanyName", panel);
            touch.Buildinglvl = Add<Text>("Buildinglvl", touch.Information.transform);
            touch.RemainingConstruction = Add<Text>("RemainingConstruction", touch.Construct.transform);
            touch.RemainingConstruction_FillBar = Add<Image>("RemainingConstruction_FillBar", touch.Construct.transform);

            ButtonEvent complete = Press("BuildingComplete", touch.Construct.transform, "AdManager_Company_CompleteBuilding");
            complete.Close = menu.Information_ConstructBuilding;
            // Finishing the first building in the tutorial (step 5.1, "Open your company") shows the
            // tutorial's company button.
            complete.OpenUI = ((ButtonEvent)Names["TutorialCompany"]).gameObject;
            ButtonEvent upgrade = Press("BuildingUpgrade", touch.Upgarde.transform, "Company_ConstructOpen");
            ButtonEvent assetOpen = (ButtonEvent)Names["ConstructOpen"];
            upgrade.OpenUI = assetOpen.OpenUI;
            upgrade.BuildingImage = assetOpen.BuildingImage;
            Press("BuildingClose", panel, "ButtonEvent_Close").OpenUI = menu.Information_ConstructBuilding;
        }

        /// <summary>
        /// The roads: a crossing at each block corner and a road block halfway along each side,
        /// each linked to its neighbours; four start roads lead one way into the grid from the
        /// four sides. Only road blocks (not crossings) join GroupManager.TempRoad when they wake.
        /// </summary>
        static void BuildRoads(Transform map, GroupManager group)
        {
            GameObject roads = Obj("CarWayPoints", map);
            int n = 4;
            BlockCarWayPoints[,] cross = new BlockCarWayPoints[n, n];
            for (int x = 0; x < n; x++)
            {
                for (int y = 0; y < n; y++)
                {
                    cross[x, y] = CarPoint(roads.transform, string.Format("Cross {0} {1}", x, y), x * Block, y * Block, true);
                }
            }
            for (int x = 0; x < n; x++)
            {
                for (int y = 0; y < n; y++)
                {
                    if (x + 1 < n) RoadBetween(roads.transform, cross[x, y], cross[x + 1, y], string.Format("Road {0}.5 {1}", x, y));
                    if (y + 1 < n) RoadBetween(roads.transform, cross[x, y], cross[x, y + 1], string.Format("Road {0} {1}.5", x, y));
                }
            }

            // Start roads: west, east, south, north, each 0.6 blocks outside the grid.
            float outside = Block * 0.6f, top = (n - 1) * Block;
            group.StartRoad = new List<BlockCarWayPoints>
            {
                StartRoad(roads.transform, "StartRoad West", -outside, Block, cross[0, 1]),
                StartRoad(roads.transform, "StartRoad East", top + outside, 2 * Block, cross[n - 1, 2]),
                StartRoad(roads.transform, "StartRoad South", 2 * Block, -outside, cross[2, 0]),
                StartRoad(roads.transform, "StartRoad North", Block, top + outside, cross[1, n - 1]),
            };
        }

        static BlockCarWayPoints CarPoint(Transform parent, string name, float x, float y, bool isCross)
        {
            BlockCarWayPoints point = Add<BlockCarWayPoints>(name, parent);
            point.transform.position = new Vector3(x, y, 0);
            point.isCross = isCross;
            return point;
        }

        static void RoadBetween(Transform parent, BlockCarWayPoints a, BlockCarWayPoints b, string name)
        {
            Vector3 middle = (a.transform.position + b.transform.position) * 0.5f;
            BlockCarWayPoints road = CarPoint(parent, name, middle.x, middle.y, false);
            road.PossibleRoute.Add(a);
            road.PossibleRoute.Add(b);
            a.PossibleRoute.Add(road);
            b.PossibleRoute.Add(road);
        }

        static BlockCarWayPoints StartRoad(Transform parent, string name, float x, float y, BlockCarWayPoints entry)
        {
            BlockCarWayPoints start = CarPoint(parent, name, x, y, false);
            start.FixedRoute = entry;
            return start;
        }

        /// <summary>
        /// The pavements: a ring round each block (its four corners and a point by its parking
        /// road block), a path from that point past the company's door to the far corners, and
        /// crossings between the corners of neighbouring blocks. A car's passenger walks from the
        /// point by the parking to the door.
        /// </summary>
        static void BuildPavements(Transform map)
        {
            GameObject pavements = Obj("PersonWayPoints", map);
            float inset = Block * 0.15f;
            BlockPersonWayPoints[,,] corner = new BlockPersonWayPoints[3, 3, 4];
            for (int bx = 0; bx < 3; bx++)
            {
                for (int by = 0; by < 3; by++)
                {
                    float x0 = bx * Block, y0 = by * Block;
                    string block = string.Format("Block {0} {1}", bx, by);
                    BlockPersonWayPoints bl = PersonPoint(pavements.transform, block + " SouthWest", x0 + inset, y0 + inset);
                    BlockPersonWayPoints br = PersonPoint(pavements.transform, block + " SouthEast", x0 + Block - inset, y0 + inset);
                    BlockPersonWayPoints tr = PersonPoint(pavements.transform, block + " NorthEast", x0 + Block - inset, y0 + Block - inset);
                    BlockPersonWayPoints tl = PersonPoint(pavements.transform, block + " NorthWest", x0 + inset, y0 + Block - inset);
                    BlockPersonWayPoints parking = PersonPoint(pavements.transform, block + " Parking", x0 + Block * 0.5f, y0 + inset);
                    Vector3 company = CompanyPoint(bx, by);
                    BlockPersonWayPoints door = PersonPoint(pavements.transform, block + " Door", company.x, company.y - Block * 0.1f);
                    Walk(bl, parking);
                    Walk(parking, br);
                    Walk(br, tr);
                    Walk(tr, tl);
                    Walk(tl, bl);
                    Walk(parking, door);
                    Walk(door, tl);
                    Walk(door, tr);
                    corner[bx, by, 0] = bl;
                    corner[bx, by, 1] = br;
                    corner[bx, by, 2] = tr;
                    corner[bx, by, 3] = tl;
                }
            }
            for (int bx = 0; bx < 3; bx++)
            {
                for (int by = 0; by < 3; by++)
                {
                    if (bx + 1 < 3)
                    {
                        Walk(corner[bx, by, 1], corner[bx + 1, by, 0]);
                        Walk(corner[bx, by, 2], corner[bx + 1, by, 3]);
                    }
                    if (by + 1 < 3)
                    {
                        Walk(corner[bx, by, 3], corner[bx, by + 1, 0]);
                        Walk(corner[bx, by, 2], corner[bx, by + 1, 1]);
                    }
                }
            }
        }

        static BlockPersonWayPoints PersonPoint(Transform parent, string name, float x, float y)
        {
            BlockPersonWayPoints point = Add<BlockPersonWayPoints>(name, parent);
            point.transform.position = new Vector3(x, y, 0);
            return point;
        }

        static void Walk(BlockPersonWayPoints a, BlockPersonWayPoints b)
        {
            a.PossibleRoute.Add(b);
            b.PossibleRoute.Add(a);
        }

        /// <summary>Clouds cross the map at four heights, either way, in one of three pictures.</summary>
        static void BuildClouds(Transform map, GroupManager group)
        {
            GameObject clouds = Obj("CloudPoints", map);
            float west = -Block * 1.5f, east = Block * 4.5f;
            group.CloudImage = new List<Sprite> { new Sprite("Cloud1"), new Sprite("Cloud2"), new Sprite("Cloud3") };
            group.LeftStart = new List<Transform>();
            group.LeftEnd = new List<Transform>();
            group.RightStart = new List<Transform>();
            group.RightEnd = new List<Transform>();
            for (int i = 0; i < 4; i++)
            {
                float y = Block * (0.2f + i);
                group.LeftStart.Add(Point(clouds.transform, "LeftStart " + i, west, y));
                group.LeftEnd.Add(Point(clouds.transform, "LeftEnd " + i, east, y));
                group.RightStart.Add(Point(clouds.transform, "RightStart " + i, east, y + Block * 0.5f));
                group.RightEnd.Add(Point(clouds.transform, "RightEnd " + i, west, y + Block * 0.5f));
            }
        }

        static Transform Point(Transform parent, string name, float x, float y)
        {
            Transform point = Obj(name, parent).transform;
            point.position = new Vector3(x, y, 0);
            return point;
        }

        /// <summary>
        /// Every pool's prefab, kept inactive (under the "Prefabs" object) with its children and
        /// components; ObjectPool clones it when the pool is empty. A row whose button finds its row
        /// through GetComponentInParent holds that ButtonEvent on a child; fields that point inside
        /// a prefab are remapped to the clone's own by Instantiate.
        /// </summary>
        static void BuildPools()
        {
            ObjectPool pool = Manager<ObjectPool>();
            // Objects wait in the pool, and an owner-less company of the global market stays there,
            // so the pool stands off the map, out of reach of a tap.
            pool.transform.position = new Vector3(-100 * Block, -100 * Block, 0);
            GameObject prefabs = Obj("Prefabs");

            // Staff and the staff rows.
            Prefab(pool, prefabs, "Staff").AddComponent<StaffInformation>();
            ButtonEvent hire = RowButton("Hire", StaffRow(pool, prefabs, "RecruitUI", false, true).transform, "Staff_Hiring");
            hire.AlarmNumber = NoticeStaffFull;
            UIObjectBar project = StaffRow(pool, prefabs, "ProjectUI", false, false);
            RowButton("Select", project.transform, "Game_TeamSelect").MyStaff = project;
            StaffRow(pool, prefabs, "StaffUI", true, false);

            // Games and the game rows.
            Prefab(pool, prefabs, "Game").AddComponent<GameInformation>().ObjectName = "Game";

            UIObjectTimeBar developing = Prefab(pool, prefabs, "GameDeveloping").AddComponent<UIObjectTimeBar>();
            developing.ObjectName = "GameDeveloping";
            RowButton("Complete", developing.transform, "Admanager_Game_Complete");

            UIObjectStaffEducationBar educating = Prefab(pool, prefabs, "MyStaff").AddComponent<UIObjectStaffEducationBar>();
            educating.ObjectName = "MyStaff";
            educating.DevImage = Add<Image>("DevImage", educating.transform);
            educating.DesignImage = Add<Image>("DesignImage", educating.transform);
            educating.PMImage = Add<Image>("PMImage", educating.transform);
            educating.MarketingImage = Add<Image>("MarketingImage", educating.transform);
            educating.DevImage.sprite = new Sprite("Skill_Dev");
            educating.DesignImage.sprite = new Sprite("Skill_Design");
            educating.PMImage.sprite = new Sprite("Skill_PM");
            educating.MarketingImage.sprite = new Sprite("Skill_Marketing");
            RowButton("Complete", educating.transform, "Admanager_Staff_Complete");

            UIObjectGameBar myGame = Prefab(pool, prefabs, "Companygame").AddComponent<UIObjectGameBar>();
            myGame.ObjectName = "Companygame";
            myGame.Rating = Stars(myGame.transform);
            // The campaign button opens the campaign panel with its budget slider at 0.
            ButtonEvent campaign = RowButton("Campaign", myGame.transform, "ButtonEvent_OpenAdCampaign");
            campaign.ChangeAssetSlider = (Slider)Names["AdBudgetSlider"];
            campaign.ButtonInteracitve = ((ButtonEvent)Names["AdBudgetAdd"]).GetComponent<Button>();
            myGame.Campaign = campaign.gameObject;
            myGame.Number_Download = Obj("Number_Download", myGame.transform);
            myGame.Number_Revenue = Obj("Number_Revenue", myGame.transform);
            myGame.Number_Cost = Obj("Number_Cost", myGame.transform);
            ButtonEvent numbers = RowButton("Numbers", myGame.transform, "ButtonEvent_GameNumberAnimation");
            numbers.TutorialGuide1 = myGame.Number_Download;
            numbers.TutorialGuide2 = myGame.Number_Revenue;
            numbers.TutorialGuide3 = myGame.Number_Cost;

            foreach (string rank in new[] { "DownloadRank", "RevenueRank" })
            {
                UIObjectRankGameBar bar = Prefab(pool, prefabs, rank).AddComponent<UIObjectRankGameBar>();
                bar.ObjectName = rank;
                bar.Rating = Stars(bar.transform);
            }

            // Takeover rows: buy or cancel.
            UIObjectMA trading = Prefab(pool, prefabs, "TradingCompany").AddComponent<UIObjectMA>();
            trading.ObjectName = "TradingCompany";
            ButtonEvent buy = RowButton("BuyButton", trading.transform, "MA_BuyingCompany");
            buy.WhichMA = trading;
            buy.AlarmNumber = NoticeTakeoverCash;
            trading.BuyButton = buy.gameObject;
            ButtonEvent cancel = RowButton("CancelButton", trading.transform, "MA_CancelCompany");
            cancel.WhichMA = trading;
            trading.CancelButton = cancel.gameObject;

            // Market-share slices.
            PieGraph slice = Prefab(pool, prefabs, "PieGraph").AddComponent<PieGraph>();
            slice.ObjectName = "PieGraph";
            slice.FillAmount = slice.gameObject.AddComponent<Image>();

            // Effects: the goal star, the review's subscriber icons and the confetti.
            Prefab(pool, prefabs, "Star").AddComponent<Animation_Star>().ObjectName = "Star";
            Prefab(pool, prefabs, "Subscriber").AddComponent<Subscriber>().ObjectName = "Subscriber";
            AcheivementManager goals = Manager<AcheivementManager>();
            GameObject paper = Prefab(pool, prefabs, goals.ObjectName);
            paper.AddComponent<SpriteRenderer>();
            paper.AddComponent<Rigidbody2D>();
            CelebrationInformation celebration = paper.AddComponent<CelebrationInformation>();
            celebration.ObjectName = goals.ObjectName;
            celebration.Color = new List<Color32>
            {
                new Color32(239, 83, 80, 255), new Color32(255, 202, 40, 255), new Color32(102, 187, 106, 255),
                new Color32(66, 165, 245, 255), new Color32(171, 71, 188, 255),
            };

            CompanyPrefab(pool, prefabs);
            CarPrefab(pool, prefabs);
            PersonPrefab(pool, prefabs);

            GameObject cloud = Prefab(pool, prefabs, "Cloud");
            cloud.AddComponent<SpriteRenderer>();
            Controller_Cloud cloudMove = cloud.AddComponent<Controller_Cloud>();
            cloudMove.ObjectName = "Cloud";
            cloudMove.CloudSpeed = 1.5f;
        }

        /// <summary>An inactive prefab under holder, listed in the pool under that name.</summary>
        static GameObject Prefab(ObjectPool pool, GameObject holder, string name)
        {
            GameObject prefab = Obj(name, holder.transform);
            prefab.SetActive(false);
            pool.Pool.Add(new PooledObject { ObjectName = name, Prefab = prefab });
            return prefab;
        }

        /// <summary>
        /// A staff row (UIObjectBar) with its flags; its texts and pictures are blanks. On the staff
        /// list its Fire and EducationButton objects are that row's two buttons.
        /// </summary>
        static UIObjectBar StaffRow(ObjectPool pool, GameObject holder, string name, bool isStaffList, bool isRecruit)
        {
            UIObjectBar row = Prefab(pool, holder, name).AddComponent<UIObjectBar>();
            row.ObjectName = name;
            row.isStaffList = isStaffList;
            row.isRecruit = isRecruit;
            if (isStaffList)
            {
                row.EducationButton = RowButton("EducationButton", row.transform, "Staff_EducationOpen").gameObject;
                row.Fire = RowButton("Fire", row.transform, "Staff_FireOpen").gameObject;
            }
            return row;
        }

        /// <summary>A button of a pooled row: a Button and the ButtonEvent its click calls.</summary>
        static ButtonEvent RowButton(string name, Transform row, string click)
        {
            GameObject button = Obj(name, row);
            return Clicks(button, button.AddComponent<ButtonEvent>(), click);
        }

        /// <summary>Five rating stars, as many as the best review.</summary>
        static List<GameObject> Stars(Transform row)
        {
            List<GameObject> stars = new List<GameObject>();
            for (int i = 0; i < 5; i++)
            {
                stars.Add(Obj("Star " + (i + 1), row));
            }
            return stars;
        }

        /// <summary>
        /// A company: its building for each level 0 (the construction site) to 11, its logo, the
        /// box a tap hits (layer "Information"), and the price, upkeep and time of each level.
        /// </summary>
        static void CompanyPrefab(ObjectPool pool, GameObject holder)
        {
            GameObject prefab = Prefab(pool, holder, "Company");
            CompanyInformation company = prefab.AddComponent<CompanyInformation>();
            company.ObjectName = "Company";
            company.OwnerNameIfGlobal = "";
            company.BankruptinSec = 100;
            company.SocialRank = 60;
            company.Building = new List<GameObject>();
            for (int level = 0; level < BuildingPrice.Length; level++)
            {
                GameObject building = Obj(level == 0 ? "Construction" : "Building " + level, prefab.transform);
                building.AddComponent<SpriteRenderer>().sprite = new Sprite(building.name);
                building.SetActive(false);
                company.Building.Add(building);
            }
            company.UI_CompanyLogo = Add<SpriteRenderer>("Logo", prefab.transform);
            company.Building_Price = new List<float>(BuildingPrice);
            company.Building_MaintenanceCost = new List<float>(BuildingMaintenance);
            company.Building_ConstructionTime = new List<float>(BuildingTime);

            BoxCollider2D box = Add<BoxCollider2D>("Touch", prefab.transform);
            box.gameObject.layer = LayerMask.NameToLayer("Information");
            box.size = new Vector2(Block * 0.5f, Block * 0.5f);
            box.gameObject.AddComponent<MapInformation>().Company = company;
        }

        /// <summary>A car: one sprite for each of its eight headings, six paints.</summary>
        static void CarPrefab(ObjectPool pool, GameObject holder)
        {
            GameObject prefab = Prefab(pool, holder, "SCar");
            Controller_Car car = prefab.AddComponent<Controller_Car>();
            car.ObjectName = "SCar";
            car.CarSpeed = 3f;
            car.LeftUp = CarSprite(prefab, "LeftUp");
            car.LeftDown = CarSprite(prefab, "LeftDown");
            car.RightUp = CarSprite(prefab, "RightUp");
            car.RightDown = CarSprite(prefab, "RightDown");
            car.Up = CarSprite(prefab, "Up");
            car.Down = CarSprite(prefab, "Down");
            car.Left = CarSprite(prefab, "Left");
            car.Right = CarSprite(prefab, "Right");
            car.Right.SetActive(true);
            car.isColorCar = true;
            car.CarColor1 = new Color32(231, 76, 60, 255);
            car.CarColor2 = new Color32(52, 152, 219, 255);
            car.CarColor3 = new Color32(241, 196, 15, 255);
            car.CarColor4 = new Color32(46, 204, 113, 255);
            car.CarColor5 = new Color32(236, 240, 241, 255);
            car.CarColor6 = new Color32(52, 73, 94, 255);
        }

        static GameObject CarSprite(GameObject car, string heading)
        {
            GameObject sprite = Obj(heading, car.transform);
            sprite.AddComponent<SpriteRenderer>().sprite = new Sprite("Car" + heading);
            sprite.SetActive(false);
            return sprite;
        }

        /// <summary>A pedestrian: hair, head, top and bottom, five colours each.</summary>
        static void PersonPrefab(ObjectPool pool, GameObject holder)
        {
            GameObject prefab = Prefab(pool, holder, "Person");
            Controller_Person person = prefab.AddComponent<Controller_Person>();
            person.ObjectName = "Person";
            person.PersonSpeed = 1f;
            person.HairObject = PersonSprite(prefab, "Hair");
            person.HeadObject = PersonSprite(prefab, "Head");
            person.TopObject = PersonSprite(prefab, "Top");
            person.BottomObject = PersonSprite(prefab, "Bottom");
            person.PHair_0 = new Color32(35, 31, 32, 255);
            person.PHair_1 = new Color32(110, 72, 44, 255);
            person.PHair_2 = new Color32(222, 184, 135, 255);
            person.PHair_3 = new Color32(165, 42, 42, 255);
            person.PHair_4 = new Color32(128, 128, 128, 255);
            person.PHead_0 = new Color32(255, 224, 189, 255);
            person.PHead_1 = new Color32(241, 194, 125, 255);
            person.PHead_2 = new Color32(224, 172, 105, 255);
            person.PHead_3 = new Color32(198, 134, 66, 255);
            person.PHead_4 = new Color32(141, 85, 36, 255);
            person.PTop_0 = new Color32(231, 76, 60, 255);
            person.PTop_1 = new Color32(52, 152, 219, 255);
            person.PTop_2 = new Color32(46, 204, 113, 255);
            person.PTop_3 = new Color32(241, 196, 15, 255);
            person.PTop_4 = new Color32(255, 255, 255, 255);
            person.PBottom_0 = new Color32(44, 62, 80, 255);
            person.PBottom_1 = new Color32(127, 140, 141, 255);
            person.PBottom_2 = new Color32(41, 128, 185, 255);
            person.PBottom_3 = new Color32(22, 22, 22, 255);
            person.PBottom_4 = new Color32(160, 120, 80, 255);
        }

        static GameObject PersonSprite(GameObject person, string part)
        {
            GameObject sprite = Obj(part, person.transform);
            sprite.AddComponent<SpriteRenderer>().sprite = new Sprite("Person" + part);
            return sprite;
        }
    }
}
