/*
 * Empty MonoBehaviour; adds no behavior to its object.
 */
using UnityEngine;

public class DashCollide : MonoBehaviour 
{
}
