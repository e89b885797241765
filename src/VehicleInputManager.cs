using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The vehicle the player drives; holds the accessories it can carry.
/// </summary>
public class VehicleInputManager : MonoBehaviour
{
    public List<AccessoryProperties> Accessories = new List<AccessoryProperties>();
}
