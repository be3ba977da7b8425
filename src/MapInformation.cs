/*
 * A component that only holds a reference to one company.
 */
using UnityEngine;

public class MapInformation : MonoBehaviour
{
    public CompanyInformation Company;
}
