using UnityEngine;

/// <summary>
/// One tutorial guide image. TutorialManager needs its guides sorted by
/// CurrentTutorialGuideNumber and shows the one whose number equals the current step exactly, so
/// the number must be set from the same float literal, for example 3.2.
/// </summary>
public class TutorialGuideInformation : MonoBehaviour
{
    [Header("Tutorial Guide")]
    public float CurrentTutorialGuideNumber;

    public void Active()
    {
        gameObject.SetActive(true);
    }

    public void InActive()
    {
        gameObject.SetActive(false);
    }
}
