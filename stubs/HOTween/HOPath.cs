// Replacement for the HOTween path component: an object that holds the points of a path (passed to DOPath).
using UnityEngine;

// imported by some traps, nothing in it is used
namespace Holoville.HOTween
{
}

namespace Holoville.HOTween.Path
{
	public class HOPath : MonoBehaviour
	{
		public Vector3[] Points = new Vector3[0];
	}
}
