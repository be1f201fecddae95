/*
 * Empty marker component; Jednacina only tests whether one is assigned.
 */
using UnityEngine;

public class PlaceCheck : MonoBehaviour
{
}
