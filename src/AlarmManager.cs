using System.Collections.Generic;
using UnityEngine;

public class AlarmManager : MonoBehaviour
{
   public GameObject Alarm;

   public List<GameObject> Notice = new List<GameObject>();

   public List<GameObject> Guide = new List<GameObject>();

   public GameObject Help;


   public static AlarmManager Instance;


   private void Awake()
   {
      // The last instance to wake overwrites Instance, so only one AlarmManager is expected per
      // scene.
      Instance = this;
   }

   //Notice로 알림 기능

   public void CheckAlarm(int AlarmNumber)
   {
      Alarm.SetActive(true);
      Notice[AlarmNumber].SetActive(true);

      // Index 4 is the notice tied to the rewarded video, so showing it also asks AdManager
      // whether an ad is ready.
      if (AlarmNumber == 4)
      {
         AdManager.Instance.CheckRewardedVideo();
      }
   }

   /// <summary>
   /// AlarmNumber is ignored here; every notice is hidden along with the backdrop.
   /// </summary>
   public void CancelAlarm(int AlarmNumber)
   {
      for (int i = 0; i < Notice.Count; i++)
      {
         Notice[i].SetActive(false);
      }
      Alarm.SetActive(false);

   }


   public void CancelCheckIfThereAreOthers(int AlarmNumber)
   {
      //그 친구만 지우고
      Notice[AlarmNumber].SetActive(false);

      //그리고 여전히 활성화되어 있는 친구가 있는지 체크함
      bool AnyOneLeft = false;

      //리스트 개수 만큼 검사
      for (int i = 0; i < Notice.Count; i++)
      {
         if (Notice[i].activeSelf)
         {
            AnyOneLeft = true;
            // Returning here skips the backdrop check below, so Alarm stays active while any
            // Notice entry is still showing.
            return;
         }
      }

      //만약 여전히 노티스 하나라도 있으면 노티스 끄지마
      if (!AnyOneLeft)
      {
         Alarm.SetActive(false);
      }
   }



   //Guide로 도움말 알림 기능

   public void CheckHelp(int AlarmNumber)
   {
      Help.SetActive(true);

      Guide[AlarmNumber].SetActive(true);
   }


   public void CancelHelpIfThereAreOthers(int AlarmNumber)
   {
      //그 친구만 지우고
      Guide[AlarmNumber].SetActive(false);

      //그리고 여전히 활성화되어 있는 친구가 있는지 체크함
      bool AnyOneLeft = false;

      //리스트 개수 만큼 검사
      for (int i = 0; i < Guide.Count; i++)
      {
         if (Guide[i].activeSelf)
         {
            AnyOneLeft = true;
            // Same early return: Help stays open while another Guide entry is active.
            return;
         }
      }

      //만약 여전히 가이드 하나라도 있으면 도움말 끄지마
      if (!AnyOneLeft)
      {
         Help.SetActive(false);
      }
   }


   
}
