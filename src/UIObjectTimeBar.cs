/*
 * Shows a game under development with a fill bar and an hours:minutes:seconds countdown, updated
 * every frame until TimeToDevelpement runs out, after which the row hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIObjectTimeBar : MonoBehaviour
{
    [Header("ObjectPool Information")]
    public string ObjectName;

    [Header("Game Information")]
    public GameInformation Game;

    public Image FillBar;
    public Text GameName;
    public Text TimeLeft;

    public void CheckTimeLeft()
    {
        GameName.text = Game.GameName;
        StartCoroutine("TimeCheck");
    }

    private IEnumerator TimeCheck()
    {
        while (Game.TimeToDevelpement > 0)
        {
            // The fill is the remaining time over the initial setting. The whole seconds are then
            // split by 3600 and 60, so 3725 gives "01 : 02 : 05".
            FillBar.fillAmount = Game.TimeToDevelpement / Game.TimeToDevelpement_Setting;

            int hours = (int)Game.TimeToDevelpement / 3600;
            int minutes = ((int)Game.TimeToDevelpement % 3600) / 60;
            int seconds = ((int)Game.TimeToDevelpement % 3600) % 60;
            TimeLeft.text = string.Format("{0:00} : {1:00} : {2:00}", hours, minutes, seconds);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
