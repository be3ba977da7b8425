/*
 * Handles taps on the 2D world. On press it raycasts for a company on the Information layer and
 * remembers it; on release it opens the company panel held by MenuManager with a grow animation.
 * Once grown, the panel shows the company's name, logo and building level and one of the
 * Construct, Upgrade or Information views. While construction remains, a once-a-second coroutine
 * shows the time left. A tap on empty space clears the selection and hides the panel, and tutorial
 * steps for new players move on along the way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchPanel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [Header("TouchPanel Information")]
    public CompanyInformation Company;
    public GameObject Construct;
    public GameObject Information;
    public GameObject Upgarde;
    public Image CompanyLogo;
    public Text CompanyName;
    public Text RemainingConstruction;
    public Image RemainingConstruction_FillBar;
    public Text Buildinglvl;
    public float orthoZoomSpeed = 0.2f;
    public bool isBeingZoom;
    private float minSize = 4f;
    private float maxSize = 250f;

    [SerializeField] public float dragThresholdCM = 1f;
    public float inchToCm = 2.54f;

    [Header("Point Information")]
    [SerializeField]
    private EventSystem eventSystem;
    /// <summary>
    /// -99 marks that no pointer is held; while one is held, further presses are ignored.
    /// </summary>
    private int pointerId = -99;
    private Vector3 prevTouchPos;
    public bool isEdit;
    public float EditTime = 2f;
    /// <summary>
    /// Set in Awake, so Instance refers to whichever TouchPanel woke last.
    /// </summary>
    public static TouchPanel Instance;
    private int layerMask = -1;

    void Awake()
    {
        // Raycasts hit only colliders on the Information layer.
        layerMask = LayerMask.GetMask(new string[] { "Information" });
        Instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (pointerId != -99)
        {
            return;
        }
        pointerId = eventData.pointerId;

        //Information
        Ray ray = Camera.main.ScreenPointToRay(eventData.position);
        Debug.DrawRay(ray.origin, ray.direction * 50f, Color.red, 3f);
        // A 2D raycast from the camera ray's origin along its direction, up to 50 units.
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 50f, layerMask);

        if (hit.collider != null)
        {
            CompanyInformation HitCompany = hit.collider.gameObject.GetComponentInParent<CompanyInformation>();
            // A hit with no CompanyInformation on the object or its parents leaves the previous
            // selection in place.
            if (HitCompany != null)
            {
                Company = HitCompany;
            }
        }

        // A tap on empty space clears the selection and hides the panel, ending its opening, and
        // closes the tutorial guide for new players.
        if (hit.collider == null)
        {
            StopCoroutine("ConstructionUI_Animation");
            Company = null;

            if (DataManager.Instance.isNew)
            {
                TutorialManager.Instance.GuideImage_Close();
            }

            MenuManager.Instance.Information_ConstructBuilding.SetActive(false);
        }
        prevTouchPos = Camera.main.ScreenToWorldPoint(eventData.position);
        prevTouchPos.z = 0f;

    }



    public void OnPointerUp(PointerEventData eventData)
    {
        // Company can still hold an earlier selection, so releasing after a hit that found no
        // company reopens that earlier one.
        if (Company != null)
        {
            ConstructionUI();
        }

        // Frees the pointer slot so the next press is accepted.
        pointerId = -99;
        prevTouchPos = Vector3.zero;
    }

    public void ConstructionUI()
    {
        MenuManager.Instance.Information_ConstructBuilding.transform.localScale = new Vector3(0.19f, 0f, 19f);
        MenuManager.Instance.Information_ConstructBuilding.SetActive(true);
        StartCoroutine("ConstructionUI_Animation");
    }

    private IEnumerator ConstructionUI_Animation()
    {
        // Adds 0.09 to the x scale each frame and sets y to match, until x passes 1; from 0.19
        // that takes about ten frames.
        while (MenuManager.Instance.Information_ConstructBuilding.transform.localScale.x <= 1)
        {
            float v = MenuManager.Instance.Information_ConstructBuilding.transform.localScale.x + 0.09f;
            MenuManager.Instance.Information_ConstructBuilding.transform.localScale = new Vector2(v, v);
            yield return null;
        }

        // Company is read after several frames of growth; a tap on empty space stops this
        // coroutine when it clears Company.
        CompanyName.text = Company.CompanyName;
        CompanyLogo.GetComponent<Image>().sprite = Company.CompanyLogo;

        // While construction is still running, the player's own company gets the Construct view
        // and any other company gets Information only.
        if (Company.NextBuilding_ConstrucTime > 0)
        {
            if (Company == GroupManager.Instance.Player.MyCompany)
            {
                Information.SetActive(false);
                Construct.SetActive(true);
                Upgarde.SetActive(false);
            }
            else
            {
                Construct.SetActive(false);
                Upgarde.SetActive(false);
                Information.SetActive(true);
            }

            if (DataManager.Instance.isNew)
            {
                // Tapping a building under construction moves tutorial step 4.1 on to 4.2.
                if (TutorialManager.Instance.TutorialNumber == 4.1f)
                {
                    TutorialManager.Instance.TutorialNumber = 4.2f;
                }

                TutorialManager.Instance.GuideImage_Open();
            }

            StartCoroutine("Information_ConstructBuilding_Count");
        }

        if (Company.NextBuilding_ConstrucTime <= 0)
        {
            if (Company == GroupManager.Instance.Player.MyCompany)
            {
                // A first building that already stands has nothing left to finish, so the
                // tutorial's tap moves on as finishing it would.
                if (DataManager.Instance.isNew && (TutorialManager.Instance.TutorialNumber == 4.1f || TutorialManager.Instance.TutorialNumber == 4.2f))
                {
                    TutorialManager.Instance.TutorialNumber = 5.1f;
                    TutorialManager.Instance.GuideImage_Open();
                }

                // At BuildingNumber 10 the Upgrade button stays hidden.
                if (GroupManager.Instance.Player.MyCompany.BuildingNumber != 10)
                {
                    Construct.SetActive(false);
                    Upgarde.SetActive(true);
                    Information.SetActive(true);
                }
                else
                {
                    Construct.SetActive(false);
                    Upgarde.SetActive(false);
                    Information.SetActive(true);
                }
            }
            else
            {
                Upgarde.SetActive(false);
                Construct.SetActive(false);
                Information.SetActive(true);
            }
        }

        Buildinglvl.text = string.Format("Building lvl {0}", Company.BuildingNumber);
    }

    /// <summary>
    /// While the panel is active, shows the time left once a second, both as a fill of remaining
    /// over reset time and as hours, minutes and seconds; e.g. 5400 s left of 7200 gives a 0.75
    /// fill and 01 : 30 : 00.
    /// </summary>
    private IEnumerator Information_ConstructBuilding_Count()
    {
        WaitForSeconds Delay = new WaitForSeconds(1);

        while (MenuManager.Instance.Information_ConstructBuilding.activeSelf)
        {
            RemainingConstruction_FillBar.fillAmount = Company.NextBuilding_ConstrucTime / Company.NextBuilding_ResetTime;

            int hours = (int)Company.NextBuilding_ConstrucTime / 3600;
            int minutes = ((int)Company.NextBuilding_ConstrucTime % 3600) / 60;
            int secs = ((int)Company.NextBuilding_ConstrucTime % 3600) % 60;

            RemainingConstruction.text = string.Format("{0:00} : {1:00} : {2:00}", hours, minutes, secs);
            yield return Delay;
        }
    }
}
