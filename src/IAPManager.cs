/*
 * Runs the game's in-app store through Unity IAP: it registers fourteen product IDs for the Apple
 * and Google stores, starts purchases, and applies each completed purchase to the player's game
 * state. InitializePurchasing runs from Start, and every purchase method checks IsInitialized
 * until the asynchronous OnInitialized callback has stored the controller and extension provider.
 * BuyProductID shows the PurchaseLoading overlay, and ProcessPurchase or OnPurchaseFailed hides it
 * again. Each granted product sets its flag, disables its button through CheckButtonInterActive,
 * and goes through CheckPurchasing, whose CheckFake coroutine quits the application if more than
 * five purchases are processed within its roughly ten-second window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


//기획전 3%, 5%, 10%, 30% 
//광고제거
//개발자,디자이너,마케터,pm 업무패키지
//개발자,디자이너,마케터,pm 지역전문가
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Ownership flags, one per product, set only in ProcessPurchase and read only by
    /// CheckButtonInterActive to disable the matching buttons. Nothing in this class loads or saves
    /// them.
    /// </summary>
    [Header("One Time Purchase")]
    public bool isNoAdUser;
    public bool Fab3;
    public bool Fab5;
    public bool Fab10;
    public bool Fab30;
    public bool Skilldev;
    public bool Skilldes;
    public bool Skillpm;
    public bool Skillmarket;
    public bool Specialistall;
    public bool Specialistdev;
    public bool Specialistdes;
    public bool Specialistpm;
    public bool Specialistmarket;

    /// <summary>
    /// Shop buttons, each paired with the flag of the same suffix. All of them must be assigned in
    /// the Inspector, because CheckButtonInterActive writes to every one without a null check.
    /// </summary>
    [Header("One Time Purchase")]
    public Button Button_isNoAdUser;
    public Button Button_Fab3;
    public Button Button_Fab5;
    public Button Button_Fab10;
    public Button Button_Fab30;
    public Button Button_Skilldev;
    public Button Button_Skilldes;
    public Button Button_Skillpm;
    public Button Button_Skillmarket;
    public Button Button_Specialistall;
    public Button Button_Specialistdev;
    public Button Button_Specialistdes;
    public Button Button_Specialistpm;
    public Button Button_Specialistmarket;

    /// <summary>
    /// Overlay shown while a store transaction is pending. It must carry an EffectManager, since
    /// BuyProductID starts that component's "Rotate" coroutine by name.
    /// </summary>
    [Header("Purchase Process")]
    public GameObject PurchaseLoading;

    /// <summary>
    /// True while a CheckFake coroutine is running, so that CheckPurchasing starts at most one
    /// watcher at a time.
    /// </summary>
    bool CheckAbusing;
    /// <summary>
    /// Count of purchases processed in the current watch window, reset to 0 when the window ends.
    /// </summary>
    public int PurchaseTime;
    /// <summary>
    /// Set to true just before CheckFake calls Application.Quit, and never cleared in this class.
    /// </summary>
    public bool FuckingAbusing;

    /// <summary>
    /// Static, so once a store connection is made, later instances in other scenes find
    /// IsInitialized already true and skip building a second configuration.
    /// </summary>
    private static IStoreController storeController;      
    private static IExtensionProvider extensionProvider;


    /// <summary>
    /// Product IDs are identical on both stores, and ProcessPurchase switches on these constants,
    /// so a changed ID must match the store listing exactly.
    /// </summary>
    public const string productId1 = "cgt_noads";
    public const string productId2 = "cgt_fab3";
    public const string productId3 = "cgt_fab5";
    public const string productId4 = "cgt_fab10";
    public const string productId5 = "cgt_fab30";
    public const string productId6 = "cgt_skilldev";
    public const string productId7 = "cgt_skilldes";
    public const string productId8 = "cgt_skillpm";
    public const string productId9 = "cgt_skillmarket";
    public const string productId10 = "cgt_specialistall";
    public const string productId11 = "cgt_specialistdev";
    public const string productId12 = "cgt_specialistdes";
    public const string productId13 = "cgt_specialistpm";
    public const string productId14 = "cgt_specialistmarket";

    /// <summary>
    /// Last-awoken instance wins, so a second IAPManager in a scene replaces the reference used by
    /// other managers.
    /// </summary>
    public static IAPManager Instance = null;

    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Purchasing is set up after every Awake has run, which guarantees Instance is already
    /// assigned when the store callbacks arrive.
    /// </summary>
    void Start()
    {
        InitializePurchasing();
    }

    //인터넷 연결 및 앱스토어 서버에서 구매가능한 리스트를 불러오기 
    private bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }
    public void InitializePurchasing()
    {
        // Guard against a repeated call registering the catalogue again and starting another
        // UnityPurchasing.Initialize.
        if(IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Ad removal is NonConsumable, so the store keeps it as a permanent entitlement that a
        // restore can return.
        builder.AddProduct(productId1, ProductType.NonConsumable, new IDs
        {
            { productId1, AppleAppStore.Name },
            { productId1, GooglePlay.Name },
        });
        // The four cash packs are Consumable, so the store itself lets them be bought again; only
        // CheckButtonInterActive disables their buttons after one purchase in this session.
        builder.AddProduct(productId2, ProductType.Consumable, new IDs
        {
            { productId2, AppleAppStore.Name },
            { productId2, GooglePlay.Name },
        });
        builder.AddProduct(productId3, ProductType.Consumable, new IDs
        {
            { productId3, AppleAppStore.Name },
            { productId3, GooglePlay.Name },
        });
        builder.AddProduct(productId4, ProductType.Consumable, new IDs
        {
            { productId4, AppleAppStore.Name },
            { productId4, GooglePlay.Name },
        });
        builder.AddProduct(productId5, ProductType.Consumable, new IDs
        {
            { productId5, AppleAppStore.Name },
            { productId5, GooglePlay.Name },
        });
        // Skill packages and specialist packs, productId6 through productId14, are all
        // NonConsumable entitlements.
        builder.AddProduct(productId6, ProductType.NonConsumable, new IDs
        {
            { productId6, AppleAppStore.Name },
            { productId6, GooglePlay.Name },
        });
        builder.AddProduct(productId7, ProductType.NonConsumable, new IDs
        {
            { productId7, AppleAppStore.Name },
            { productId7, GooglePlay.Name },
        });
        builder.AddProduct(productId8, ProductType.NonConsumable, new IDs
        {
            { productId8, AppleAppStore.Name },
            { productId8, GooglePlay.Name },
        });
        builder.AddProduct(productId9, ProductType.NonConsumable, new IDs
        {
            { productId9, AppleAppStore.Name },
            { productId9, GooglePlay.Name },
        });
        builder.AddProduct(productId10, ProductType.NonConsumable, new IDs
        {
            { productId10, AppleAppStore.Name },
            { productId10, GooglePlay.Name },
        });
        builder.AddProduct(productId11, ProductType.NonConsumable, new IDs
        {
            { productId11, AppleAppStore.Name },
            { productId11, GooglePlay.Name },
        });
        builder.AddProduct(productId12, ProductType.NonConsumable, new IDs
        {
            { productId12, AppleAppStore.Name },
            { productId12, GooglePlay.Name },
        });
        builder.AddProduct(productId13, ProductType.NonConsumable, new IDs
        {
            { productId13, AppleAppStore.Name },
            { productId13, GooglePlay.Name },
        });
        builder.AddProduct(productId14, ProductType.NonConsumable, new IDs
        {
            { productId14, AppleAppStore.Name },
            { productId14, GooglePlay.Name },
        });

        //비동기식 초기화
        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// Entry point for the shop buttons. It does nothing but log if the store is not ready or the
    /// ID is unknown or unavailable, and in that case the loading overlay is never shown.
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = storeController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                // The overlay is turned on before the purchase starts because the result arrives
                // later through ProcessPurchase or OnPurchaseFailed, and both of those turn it
                // off.
                PurchaseLoading.SetActive(true);
                PurchaseLoading.GetComponent<EffectManager>().StartCoroutine("Rotate");
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Asynchronous; the outcome is delivered to this class as the IStoreListener.
                storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Only Apple platforms get a restore request. Restored NonConsumable products come back
    /// through ProcessPurchase, which grants their rewards and calls CheckPurchasing again.
    /// </summary>
    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            // The callback only reports whether the restore request finished. Actual items, if
            // any, arrive separately through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Storing both references is what makes IsInitialized true. Until this runs, BuyProductID and
    /// RestorePurchase only log a failure.
    /// </summary>
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("OnInitialized : PASS");

        storeController = sc;
        extensionProvider = ep;
    }

    /// <summary>
    /// Only logged; no retry is made, so the shop stays unusable until InitializePurchasing is
    /// called again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }

    /// <summary>
    /// Grants the reward for the purchased ID, then reports Complete so the store finishes the
    /// transaction. Unity IAP can also call this for restored or still-pending purchases, and in
    /// that case these rewards are applied again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        // An ID that matches no case grants nothing, but it still hides the overlay and returns
        // Complete.
        switch (args.purchasedProduct.definition.id)
        {
            case productId1:
                {
                    isNoAdUser = true;
                    UIAnimationManager.Instance.IAP_NoAdsAnimation();
                    AdManager.Instance.DestroyBanner();
                    CheckPurchasing();
                    break;
                }
            case productId2:
                {
                    Fab3 = true;
                    // Cash packs add 100000, 200000, 500000 or 2000000 to PlayerCash. The asset
                    // display is then refreshed and ScoreBillionaires is called after the new
                    // total is set.
                    GroupManager.Instance.Player.PlayerCash += 100000;
                    TranslateManager.Instance.Player_Asset_Information();
                    UIAnimationManager.Instance.IAP_Fab3();
                    SocialRankManager.Instance.ScoreBillionaires();
                    CheckPurchasing();
                    break;
                }
            case productId3:
                {
                    Fab5 = true;
                    GroupManager.Instance.Player.PlayerCash += 200000;
                    TranslateManager.Instance.Player_Asset_Information();
                    UIAnimationManager.Instance.IAP_Fab5();
                    SocialRankManager.Instance.ScoreBillionaires();
                    CheckPurchasing();
                    break;
                }
            case productId4:
                {
                    Fab10 = true;
                    GroupManager.Instance.Player.PlayerCash += 500000;
                    TranslateManager.Instance.Player_Asset_Information();
                    UIAnimationManager.Instance.IAP_Fab10();
                    SocialRankManager.Instance.ScoreBillionaires();
                    CheckPurchasing();
                    break;
                }
            case productId5:
                {
                    Fab30 = true;
                    GroupManager.Instance.Player.PlayerCash += 2000000;
                    TranslateManager.Instance.Player_Asset_Information();
                    UIAnimationManager.Instance.IAP_Fab30();
                    SocialRankManager.Instance.ScoreBillionaires();
                    CheckPurchasing();
                    break;
                }
            case productId6:
                {
                    Skilldev = true;
                    // Applies skill package 1 to every staff member already in the company. Staff
                    // hired later are not covered by this loop.
                    for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyStaff.Count; i++)
                    {
                        GroupManager.Instance.Player.MyCompany.CompanyStaff[i].CheckSkillPackage(1);
                    }
                    UIAnimationManager.Instance.IAP_SkillDev();
                    CheckPurchasing();
                    break;
                }
            case productId7:
                {
                    Skilldes = true;
                    for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyStaff.Count; i++)
                    {
                        GroupManager.Instance.Player.MyCompany.CompanyStaff[i].CheckSkillPackage(2);
                    }
                    UIAnimationManager.Instance.IAP_SkillDes();
                    CheckPurchasing();
                    break;
                }
            case productId8:
                {
                    Skillpm = true;
                    for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyStaff.Count; i++)
                    {
                        GroupManager.Instance.Player.MyCompany.CompanyStaff[i].CheckSkillPackage(3);
                    }
                    UIAnimationManager.Instance.IAP_SkillPm();
                    CheckPurchasing();
                    break;
                }
            case productId9:
                {
                    Skillmarket = true;
                    for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyStaff.Count; i++)
                    {
                        GroupManager.Instance.Player.MyCompany.CompanyStaff[i].CheckSkillPackage(4);
                    }
                    UIAnimationManager.Instance.IAP_SkillMarketer();
                    CheckPurchasing();
                    break;
                }
            case productId10:
                {
                    // The all-specialist pack adds one staff member of each of the four kinds,
                    // types 0 to 3.
                    Specialistall = true;
                    SpecialistDev();
                    SpecialistDes();
                    SpecialistPm();
                    SpecialistMarketer();
                    UIAnimationManager.Instance.IAP_SpecialistAll();
                    CheckPurchasing();
                    break;
                }
            case productId11:
                {
                    Specialistdev = true;
                    // Each single-role specialist pack calls its helper twice, so it adds two
                    // staff members of that type. For example, productId11 grows CompanyStaff by
                    // 2, each with SpecialistStaffSetting(0).
                    SpecialistDev();
                    SpecialistDev();
                    UIAnimationManager.Instance.IAP_SpecialistDev();
                    CheckPurchasing();
                    break;
                }
            case productId12:
                {
                    Specialistdes = true;
                    SpecialistDes();
                    SpecialistDes();
                    UIAnimationManager.Instance.IAP_SpecialistDes();
                    CheckPurchasing();
                    break;
                }
            case productId13:
                {
                    Specialistpm = true;
                    SpecialistPm();
                    SpecialistPm();
                    UIAnimationManager.Instance.IAP_SpecialistPm();
                    CheckPurchasing();
                    break;
                }
            case productId14:
                {
                    Specialistmarket = true;
                    SpecialistMarketer();
                    SpecialistMarketer();
                    UIAnimationManager.Instance.IAP_SpecialistMarketer();
                    CheckPurchasing();
                    break;
                }

        }
        // Reached after every case, including an unmatched ID, so the overlay never stays on after
        // a processed purchase.
        PurchaseLoading.SetActive(false);
        return PurchaseProcessingResult.Complete;
    }
    /// <summary>
    /// On failure no flag, reward or abuse counter changes; only the overlay is hidden.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        PurchaseLoading.SetActive(false);
    }

    //10초 안에 구매가 5회를 넘으면 강제 종료
    public void CheckPurchasing()
    {
        // Every processed purchase counts, including restored ones, so restoring more than five
        // items in one window also triggers the quit.
        PurchaseTime += 1;
        // The first purchase opens a window, and later purchases only increase the count until
        // CheckFake resets it.
        if (!CheckAbusing)
        {
            CheckAbusing = true;
            StartCoroutine("CheckFake");
        }
        // Refreshes button states after every grant, which is the only place the buttons are
        // updated.
        CheckButtonInterActive();
    }
    /// <summary>
    /// Window counter, decremented once per loop pass and set back to 10 when the window closes.
    /// </summary>
    int CheckAbusingTime = 10;
    /// <summary>
    /// The first pass runs right away and brings the counter to 9. The passes where the counter is
    /// 9 down to 1, about nine seconds, test whether more than five purchases were counted. The
    /// pass that brings it to 0 resets the count and flag, and the loop ends after that final wait.
    /// </summary>
    IEnumerator CheckFake()
    {
        // One WaitForSeconds is reused for every pass to avoid making a new one each second.
        WaitForSeconds Delay = new WaitForSeconds(1f);
        while (CheckAbusing)
        {
            Debug.Log("CheckAbusing");
            CheckAbusingTime -= 1;
            if(CheckAbusingTime > 0)
            {
                // A sixth purchase inside the window is the threshold; for example, six purchases
                // in three seconds meet PurchaseTime > 5 on the next pass.
                if(PurchaseTime > 5)
                {
                    Debug.Log("Abusing!!");
                    FuckingAbusing = true;
                    // Application.Quit has no effect in the Unity editor, so there only the log
                    // and the flag show that the threshold was reached.
                    Application.Quit();
                }
            }
            else
            {
                PurchaseTime = 0;
                CheckAbusing = false;
                CheckAbusingTime = 10;
            }
            yield return Delay;
        }
    }
    /// <summary>
    /// The four Specialist methods differ only in the type passed to SpecialistStaffSetting, 0 to
    /// 3. Each one takes a pooled "Staff" object, sets it up before activating it, and registers it
    /// both in the company staff list and in UIAnimationManager.SpecialStaff.
    /// </summary>
    public void SpecialistDev()
    {
        // The pool must return an object that has a StaffInformation component, because the next
        // line uses it without a null check.
        GameObject obj = Singleton<ObjectPool>.Instance.PopFromPool("Staff", null);
        StaffInformation information = obj.GetComponent<StaffInformation>();
        information.SpecialistStaffSetting(0);
        obj.SetActive(true);
        GroupManager.Instance.Player.MyCompany.CompanyStaff.Add(information);
        UIAnimationManager.Instance.SpecialStaff.Add(information);

        // Achievement progress and the staff cost event are applied after the new staff member is
        // added to CompanyStaff, and skill package 0 is checked last.
        AcheivementManager.Instance.CurrentGoalStatus(4);
        information.Event_StaffCost();
        information.CheckSkillPackage(0);
    }
    public void SpecialistDes()
    {
        GameObject obj = Singleton<ObjectPool>.Instance.PopFromPool("Staff", null);
        StaffInformation information = obj.GetComponent<StaffInformation>();
        information.SpecialistStaffSetting(1);
        obj.SetActive(true);
        GroupManager.Instance.Player.MyCompany.CompanyStaff.Add(information);
        UIAnimationManager.Instance.SpecialStaff.Add(information);

        AcheivementManager.Instance.CurrentGoalStatus(4);
        information.Event_StaffCost();
        information.CheckSkillPackage(0);
    }
    public void SpecialistPm()
    {
        GameObject obj = Singleton<ObjectPool>.Instance.PopFromPool("Staff", null);
        StaffInformation information = obj.GetComponent<StaffInformation>();
        information.SpecialistStaffSetting(2);
        obj.SetActive(true);
        GroupManager.Instance.Player.MyCompany.CompanyStaff.Add(information);
        UIAnimationManager.Instance.SpecialStaff.Add(information);

        AcheivementManager.Instance.CurrentGoalStatus(4);
        information.Event_StaffCost();
        information.CheckSkillPackage(0);
    }
    public void SpecialistMarketer()
    {
        GameObject obj = Singleton<ObjectPool>.Instance.PopFromPool("Staff", null);
        StaffInformation information = obj.GetComponent<StaffInformation>();
        information.SpecialistStaffSetting(3);
        obj.SetActive(true);
        GroupManager.Instance.Player.MyCompany.CompanyStaff.Add(information);
        UIAnimationManager.Instance.SpecialStaff.Add(information);

        AcheivementManager.Instance.CurrentGoalStatus(4);
        information.Event_StaffCost();
        information.CheckSkillPackage(0);
    }
    /// <summary>
    /// Each button's interactable state is the inverse of its flag. This is called only from
    /// CheckPurchasing, so after a scene loads the buttons keep their Inspector state until a
    /// purchase is processed.
    /// </summary>
    public void CheckButtonInterActive()
    {
        if (isNoAdUser)
        {
            Button_isNoAdUser.interactable = false;
        }
        else
        {
            Button_isNoAdUser.interactable = true;
        }
        if (Fab3)
        {
            Button_Fab3.interactable = false;
        }
        else
        {
            Button_Fab3.interactable = true;
        }
        if (Fab5)
        {
            Button_Fab5.interactable = false;
        }
        else
        {
            Button_Fab5.interactable = true;
        }
        if (Fab10)
        {
            Button_Fab10.interactable = false;
        }
        else
        {
            Button_Fab10.interactable = true;
        }
        if (Fab30)
        {
            Button_Fab30.interactable = false;
        }
        else
        {
            Button_Fab30.interactable = true;
        }
        if (Skilldev)
        {
            Button_Skilldev.interactable = false;
        }
        else
        {
            Button_Skilldev.interactable = true;
        }
        if (Skilldes)
        {
            Button_Skilldes.interactable = false;
        }
        else
        {
            Button_Skilldes.interactable = true;
        }
        if (Skillpm)
        {
            Button_Skillpm.interactable = false;
        }
        else
        {
            Button_Skillpm.interactable = true;
        }
        if (Skillmarket)
        {
            Button_Skillmarket.interactable = false;
        }
        else
        {
            Button_Skillmarket.interactable = true;
        }
        if (Specialistall)
        {
            Button_Specialistall.interactable = false;
        }
        else
        {
            Button_Specialistall.interactable = true;
        }
        if (Specialistdev)
        {
            Button_Specialistdev.interactable = false;
        }
        else
        {
            Button_Specialistdev.interactable = true;
        }
        if (Specialistdes)
        {
            Button_Specialistdes.interactable = false;
        }
        else
        {
            Button_Specialistdes.interactable = true;
        }
        if (Specialistpm)
        {
            Button_Specialistpm.interactable = false;
        }
        else
        {
            Button_Specialistpm.interactable = true;
        }
        if (Specialistmarket)
        {
            Button_Specialistmarket.interactable = false;
        }
        else
        {
            Button_Specialistmarket.interactable = true;
        }
    }
}
