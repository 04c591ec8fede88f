/*
 * Declares an empty component that adds no behaviour to its object.
 */
using System;
using UnityEngine;

[Serializable]
public class Tardis_Rotate : MonoBehaviour
{
}
