using UnityEngine;

/// <summary>
/// Whether the cross promotion is available in the player's country.
/// </summary>
public class CountryTest : MonoBehaviour
{
    public bool isCountryAwailable;
}
