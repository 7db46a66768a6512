using UnityEngine;

/// <summary>
/// Life and power icon.
/// </summary>
public class LifeAndPowerIcon : MonoBehaviour {
	/// <summary>
	/// The child.
	/// </summary>
	public GameObject child;
	/// <summary>
	/// Active child.
	/// </summary>
	public void ActiveChild()
	{
		child.SetActive (true);
	}
	/// <summary>
	/// Deactives the child.
	/// </summary>
	public void DeactiveChild()
	{
		child.SetActive (false);
	}
}
