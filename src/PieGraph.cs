/*
 * Holds an object-pool name and the Image whose fill a pie graph uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class PieGraph : MonoBehaviour
{
    [Header("ObjectPool Information")]
    public string ObjectName;
    public Image FillAmount;
}
