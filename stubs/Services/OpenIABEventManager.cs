// Stand-in for the billing plug-in's scene object: a plain component the menu keeps to one.
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
}
